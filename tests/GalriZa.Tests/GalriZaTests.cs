/*
 * Tests the GalriZa bridge between .NET and a MoonSharp interpreter. One test attaches Lua
 * functions to a .NET event through RegisterEventHandler and an EventHandlerContainer. Another
 * calls methods on a userdata fetched through ApiLua's stack functions, checking that the shared
 * stack is left as it was found. A third checks LuaTable.Deserialize's path checks. The tests
 * share ApiLua's global stack.
 */
using System;
using System.IO;
using GalriZa;
using MoonSharp.Interpreter;
using Xunit;

// The interpreter is one state, entered from one thread at a time, as in the scripted host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalriZa.Tests
{
    public class GalriZaTests
    {
        /// <summary>
        /// Counts the handlers on Changed through its invocation list, giving 0 when nothing is
        /// attached, so the tests can see handlers being added and removed.
        /// </summary>
        public class Source
        {
            public event EventHandler Changed;

            public int HandlerCount => Changed?.GetInvocationList().Length ?? 0;
        }

        /// <summary>
        /// Each method takes a leading self argument and a double: Double returns twice the value,
        /// while Fail throws a ScriptRuntimeException to exercise the error path of a userdata
        /// call.
        /// </summary>
        public static class Gauge
        {
            public static double Double(object self, double x) => x * 2;

            public static double Fail(object self, double x) => throw new ScriptRuntimeException("out of range");
        }

        public class GaugeHolder
        {
            // A userdata that is not a .NET object reaches .NET as a LuaUserData.
            public DynValue Gauge => UserData.CreateStatic(typeof(Gauge));
        }

        [Fact]
        public void LuaFunctionsHookedToEventsAreDetachedWithTheirContainer()
        {
            Source source = new Source();
            EventHandlerContainer container = new EventHandlerContainer();
            RegisterEventHandler register = new RegisterEventHandler(container, source, typeof(Source).GetEvent("Changed"));

            // Add returns the delegate it built, here an EventHandler matching the event's type,
            // which Remove later takes back.
            Delegate first = register.Add(new LuaFunction(() => 0));
            register.Add(new LuaFunction(() => 0));
            Assert.IsType<EventHandler>(first);
            Assert.Equal(2, source.HandlerCount);

            register.Remove(first);
            Assert.Equal(1, source.HandlerCount);

            // Disposing the container detaches the handler that was not removed by hand, bringing
            // the count from 1 to 0.
            container.Dispose();
            Assert.Equal(0, source.HandlerCount);
        }

        [Fact]
        public void AUserdataMethodCallLeavesTheStackAsItFoundIt()
        {
            ApiLua.lua_pushnetobj(new GaugeHolder(), null);
            ApiLua.lua_setglobal("holder");
            Assert.Equal(0, ApiLua.lua_dostring("gauge = holder.Gauge"));
            ApiLua.lua_getglobal("gauge");
            // The userdata is read from the top of the stack and popped, so top is the baseline
            // each call below must restore.
            var gauge = (LuaUserData)ApiLua.lua_tonetobj(-1);
            ApiLua.lua_pop(1);
            int top = ApiLua.lua_gettop();

            // A call returns its results as an object array (4.0 doubled gives 8.0); a throwing
            // method gives an empty array and an unknown name gives null.
            Assert.Equal(new object[] { 8.0 }, gauge.Call("Double", new object[] { 4.0 }, null));
            Assert.Equal(top, ApiLua.lua_gettop());
            Assert.Empty(gauge.Call("Fail", new object[] { 4.0 }, null));
            Assert.Equal(top, ApiLua.lua_gettop());
            Assert.Null(gauge.Call("Halve", new object[] { 4.0 }, null));
            Assert.Equal(top, ApiLua.lua_gettop());
        }

        [Fact]
        public void DeserializeChecksItsFileFirst()
        {
            // An empty path is rejected with ArgumentException; a GUID-named path in the temp
            // folder cannot exist, so it gives FileNotFoundException.
            Assert.Throws<ArgumentException>(() => LuaTable.Deserialize("", "t"));
            Assert.Throws<FileNotFoundException>(() => LuaTable.Deserialize(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua"), "t"));
        }
    }
}
