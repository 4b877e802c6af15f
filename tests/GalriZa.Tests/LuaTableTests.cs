/*
 * Checks that a table filled by a Lua script survives LuaTable.Serialize to a file and
 * LuaTable.Deserialize under the name "copy". The table holds an array entry, a number and a
 * nested table whose string contains a quote and a newline.
 */
using System;
using System.IO;
using GalriZa;
using Xunit;

namespace GalriZa.Tests
{
    public class LuaTableTests
    {
        [Fact]
        public void ATableAScriptFilledIsWrittenToAFileAndReadBack()
        {
            Assert.Equal(0, ApiLua.lua_dostring("parts = { 'VITE-M6', qty = 12, sub = { name = \"Tubo 'A'\\n\" } }"));
            ApiLua.lua_getglobal("parts");
            var parts = (LuaTable)ApiLua.lua_tonetobj(-1);
            ApiLua.lua_pop(1);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua");
            try
            {
                parts.Serialize(file, "copy");
                LuaTable copy = LuaTable.Deserialize(file, "copy");

                Assert.Equal("VITE-M6", copy[1]);
                // Lua numbers come back as double, so qty is 12.0.
                Assert.Equal(12.0, copy["qty"]);
                Assert.Equal("Tubo 'A'\n", ((LuaTable)copy["sub"])["name"]);
                // The pop after lua_tonetobj must balance lua_getglobal, which leaves the Lua
                // stack empty.
                Assert.Equal(0, ApiLua.lua_gettop());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
