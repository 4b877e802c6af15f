using System;
using System.IO;
using GalriZa;
using Xunit;

// The interpreter is one state, entered from one thread at a time, as in the scripted host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalriZa.Tests
{
    public class GalriZaTests
    {
        public class Source
        {
            public event EventHandler Changed;

            public int HandlerCount => Changed?.GetInvocationList().Length ?? 0;
        }

        [Fact]
        public void LuaFunctionsHookedToEventsAreDetachedWithTheirContainer()
        {
            Source source = new Source();
            EventHandlerContainer container = new EventHandlerContainer();
            // The event is looked up by name through reflection, so renaming Changed makes
            // GetEvent return null.
            RegisterEventHandler register = new RegisterEventHandler(container, source, typeof(Source).GetEvent("Changed"));

            // Add returns the delegate it hooked to the event, and only that delegate lets Remove
            // detach that one handler.
            Delegate first = register.Add(new LuaFunction(() => 0));
            register.Add(new LuaFunction(() => 0));
            Assert.IsType<EventHandler>(first);
            Assert.Equal(2, source.HandlerCount);

            register.Remove(first);
            Assert.Equal(1, source.HandlerCount);

            // Disposing the container detaches the handler still hooked, the one never removed by
            // hand.
            container.Dispose();
            Assert.Equal(0, source.HandlerCount);
        }

        [Fact]
        public void DeserializeChecksItsFileFirst()
        {
            // An empty path is refused with ArgumentException and a missing file with
            // FileNotFoundException, both before any Lua is run.
            Assert.Throws<ArgumentException>(() => LuaTable.Deserialize("", "t"));
            Assert.Throws<FileNotFoundException>(() => LuaTable.Deserialize(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua"), "t"));
        }
    }
}
