/*
 * Checks the vbcommon helpers with direct calls on literal inputs against expected outputs. They
 * cover text and number conversion, fixed-width padding, token picking, number formatting and
 * password hashing.
 */
using System;
using SomeVBFunctions;
using Xunit;

namespace FixedAssets.Tests
{
    public class VbFunctionsTests
    {
        [Fact]
        public void ConversionsTurnNullDbNullAndTextIntoSafeValues()
        {
            // Both null and DBNull become the empty string.
            Assert.Equal("", vbcommon.mycstr(null));
            Assert.Equal("", vbcommon.mycstr(DBNull.Value));
            Assert.Equal("12.5", vbcommon.mycstr(12.5));
            // Text that is not wholly numeric gives 0, not its leading digits, while surrounding
            // spaces are trimmed.
            Assert.Equal(0, vbcommon.myCdbl("12abc"));
            Assert.Equal(42.5, vbcommon.myCdbl(" 42.5 "));
            Assert.Equal(0, vbcommon.myCdbl(null));
            // The second argument replaces a null or empty input but not a non-empty one.
            Assert.Equal("n/a", vbcommon.mycstr(null, "n/a"));
            Assert.Equal("n/a", vbcommon.mycstr("", "n/a"));
            Assert.Equal("x", vbcommon.mycstr("x", "n/a"));
        }

        [Fact]
        public void PaddingFillsAndTruncatesToTheWidth()
        {
            // padl left-aligns: it pads on the right to the width and cuts longer text to it.
            // Width 0 gives the empty string.
            Assert.Equal("abc", vbcommon.padl("abcdef", 3));
            Assert.Equal("ab  ", vbcommon.padl("ab", 4));
            Assert.Equal("", vbcommon.padl("ab", 0));
            // padc centres: "ab" in 6 gets two spaces on each side.
            Assert.Equal("  ab  ", vbcommon.padc("ab", 6));
            Assert.Equal("  ab", vbcommon.padr("ab", 4));
            // A null input pads as if it were empty.
            Assert.Equal("  ", vbcommon.padr(null, 2));
            Assert.Equal("   ", vbcommon.Spac(3));
            // Called with no argument, Spac returns one space.
            Assert.Equal(" ", vbcommon.Spac());
            Assert.Equal("---", vbcommon.repl("-", 3));
        }

        [Fact]
        public void StrtokReturnsTheSubstringAtThePosition()
        {
            // Positions start at 1, and the default delimiter is the backtick.
            Assert.Equal("a", vbcommon.strtok(1, "a`b`c"));
            Assert.Equal("b", vbcommon.strtok(2, "a`b`c"));
            Assert.Equal("c", vbcommon.strtok(3, "a`b`c"));
            // The third argument sets the delimiter.
            Assert.Equal("12", vbcommon.strtok(2, "2026.12.18", "."));
        }

        [Fact]
        public void MyformatPlacesCommasSignsAndZeros()
        {
            Assert.Equal("1,234,567.50", vbcommon.myformat(1234567.5, 2, false, true, 0, false, false, -1));
            // With the seventh flag set, digits above the thousands are grouped in twos.
            Assert.Equal("12,34,567.50", vbcommon.myformat(1234567.5, 2, false, true, 0, false, true, -1));
            // With the third flag set, the sign becomes a Cr suffix for negatives and Dr for
            // positives.
            Assert.Equal("500.00 Cr", vbcommon.myformat(-500, 2, true, true, 0, false, false, -1));
            Assert.Equal("500.00 Dr", vbcommon.myformat(500, 2, true, true, 0, false, false, -1));
            Assert.Equal("-500.00", vbcommon.myformat(-500, 2, false, true, 0, false, false, -1));
            // With the sixth flag set, the three given decimals are kept, even though two are
            // requested.
            Assert.Equal("1,234.567", vbcommon.myformat(1234.567, 2, false, true, 0, true, false, -1));
            // Mode 1 rounds to a whole number: 1234.5 gives 1235, with no comma.
            Assert.Equal("1235", vbcommon.myformat(1234.5, 1, false, true, 0, false, false, -1));
            Assert.Equal("0", vbcommon.myformat(0, 1, false, true, 0, false, false, -1));
            Assert.Equal("0.00", vbcommon.myformat(0, 2, false, true, 0, false, false, -1));
            // With the fourth flag cleared, zero gives the empty string instead of "0.00".
            Assert.Equal("", vbcommon.myformat(0, 2, false, false, 0, false, false, -1));
        }

        [Fact]
        public void MyformatFitsTheWidthOrFillsItWithStars()
        {
            // "1,234.50" is 8 characters, so two leading spaces fill the width of 10.
            Assert.Equal("  1,234.50", vbcommon.myformat(1234.5, 2, false, true, 10, false, false, -1));
            // The expected text has no commas and no suffix, 11 characters, padded by one space to
            // 12.
            Assert.Equal(" 12345678.00", vbcommon.myformat(12345678, 2, true, true, 12, false, false, -1));
            // The value cannot fit in width 5, so stars fill the width.
            Assert.Equal("*****", vbcommon.myformat(1234567.5, 2, true, true, 5, false, false, -1));
        }

        [Fact]
        public void MyformatShowsMonthsAsYearsDotMonths()
        {
            // Mode 4 reads the value as months: 27 is 2 years 3 months. Both results are four
            // characters, so a one-digit month is followed by a space.
            Assert.Equal("2.3 ", vbcommon.myformat(27, 4, false, true, 0, false, false, -1));
            Assert.Equal("1.11", vbcommon.myformat(23, 4, false, true, 0, false, false, -1));
            Assert.Equal("***", vbcommon.myformat(270, 4, false, true, 3, false, false, -1));
        }

        [Fact]
        public void EncryptedPasswordIsTheSha1OfThePassword()
        {
            // 20 is the length of a SHA-1 digest in bytes.
            Assert.Equal(20, vbcommon.GetEncryptedPassword("admin", "admin123").Length);
            // The first argument does not change the result, and the comparison is case-sensitive.
            Assert.Equal(vbcommon.GetEncryptedPassword("a", "secret"), vbcommon.GetEncryptedPassword("b", "secret"));
            Assert.NotEqual(vbcommon.GetEncryptedPassword("a", "secret"), vbcommon.GetEncryptedPassword("a", "secreT"));
            Assert.Equal(20, vbcommon.GetEncryptedPassword("a", "").Length);
            // Passwords of 300 and 301 characters still hash differently.
            Assert.NotEqual(vbcommon.GetEncryptedPassword("a", new string('x', 300)), vbcommon.GetEncryptedPassword("a", new string('x', 301)));
        }
    }
}
