using System;
using SomeVBFunctions;
using Xunit;

namespace FixedAssets.Tests
{
    public class VbFunctionsTests
    {
        [Fact]
        public void MycstrTurnsNullAndDbNullIntoEmptyText()
        {
            Assert.Equal("", vbcommon.mycstr(null));
            Assert.Equal("", vbcommon.mycstr(DBNull.Value));
            Assert.Equal("12.5", vbcommon.mycstr(12.5));
        }
    }
}
