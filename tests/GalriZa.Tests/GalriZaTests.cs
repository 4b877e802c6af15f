using System;
using System.IO;
using GalriZa;
using Xunit;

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
            RegisterEventHandler register = new RegisterEventHandler(container, source, typeof(Source).GetEvent("Changed"));

            Delegate first = register.Add(new LuaFunction(() => 0));
            register.Add(new LuaFunction(() => 0));
            Assert.IsType<EventHandler>(first);
            Assert.Equal(2, source.HandlerCount);

            register.Remove(first);
            Assert.Equal(1, source.HandlerCount);

            container.Dispose();
            Assert.Equal(0, source.HandlerCount);
        }

        [Fact]
        public void AChunkFillsATableAndCallsAFunctionRegisteredFromDotNet()
        {
            string seen = null;
            ApiLua.lua_defun("Report", () => { seen = ApiLua.lua_tostring(1) + "/" + ApiLua.lua_tonumber(2); ApiLua.lua_pushstring("ok"); return 1; });
            Assert.Equal(0, ApiLua.lua_dostring("Parts = { { name = 'Bolt', qty = 4 }, { name = 'Nut', qty = 8 } } answer = Report('x', 2)"));
            Assert.Equal("x/2", seen);

            Assert.True(ApiLua.lua_getglobal("Parts"));
            var parts = (LuaTable)ApiLua.lua_tonetobj(-1);
            ApiLua.lua_pop(1);
            Assert.Equal(2, parts.GetN());
            Assert.Equal("Nut", ((LuaTable)parts[2])["name"]);
            Assert.Equal(8.0, ((LuaTable)parts[2])["qty"]);
            Assert.True(ApiLua.lua_getglobal("answer"));
            Assert.Equal("ok", ApiLua.lua_tostring(-1));
            ApiLua.lua_pop(1);
            Assert.NotEqual(0, ApiLua.lua_dostring("this is not lua"));
        }

        [Fact]
        public void DeserializeChecksItsFileFirst()
        {
            Assert.Throws<ArgumentException>(() => LuaTable.Deserialize("", "t"));
            Assert.Throws<FileNotFoundException>(() => LuaTable.Deserialize(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua"), "t"));
        }
    }
}
