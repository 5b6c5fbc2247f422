/*
 * Prints each sample call of the vbcommon functions beside what it returns, one call per line, so
 * the results can be compared by eye.
 */
using System;
using SomeVBFunctions;

namespace SomeVBFunctions.Example
{
    /// <summary>
    /// Calls the library's functions on a few values and prints what they give.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Pads the call text to 52 characters so the results line up in one column. The brackets
        /// show leading or trailing spaces and empty results.
        /// </summary>
        static void Show(string call, object result)
        {
            Console.WriteLine(call.PadRight(52) + "[" + result + "]");
        }

        static void Main()
        {
            Show("mycstr(DBNull.Value)", vbcommon.mycstr(DBNull.Value));
            Show("myCdbl(\" 42.5 \")", vbcommon.myCdbl(" 42.5 "));
            Show("myCdbl(\"12abc\")", vbcommon.myCdbl("12abc"));
            Show("padl(\"Asset\", 8)", vbcommon.padl("Asset", 8));
            Show("padc(\"Asset\", 9)", vbcommon.padc("Asset", 9));
            Show("padr(\"Asset\", 8)", vbcommon.padr("Asset", 8));
            Show("Spac(3) + repl(\"=\", 5)", vbcommon.Spac(3) + vbcommon.repl("=", 5));
            Show("strtok(2, \"FA000001`Pump`ICU\")", vbcommon.strtok(2, "FA000001`Pump`ICU"));
            // These five myformat calls differ only in the value and in the second, third, fifth
            // and seventh arguments, so each line shows the effect of changing those arguments.
            Show("myformat(1234567.5, Western commas)", vbcommon.myformat(1234567.5, 2, false, true, 0, false, false, -1));
            // Differs from the line above only in the seventh argument.
            Show("myformat(1234567.5, Indian commas)", vbcommon.myformat(1234567.5, 2, false, true, 0, false, true, -1));
            Show("myformat(-500, Dr/Cr)", vbcommon.myformat(-500, 2, true, true, 0, false, false, -1));
            Show("myformat(1234567.5, 5 characters)", vbcommon.myformat(1234567.5, 2, true, true, 5, false, false, -1));
            Show("myformat(27 months, amttype 4)", vbcommon.myformat(27, 4, false, true, 0, false, false, -1));
            // Only the length of the result is printed, so the encrypted text itself never reaches
            // the console.
            Show("GetEncryptedPassword(\"admin\", \"admin123\").Length", vbcommon.GetEncryptedPassword("admin", "admin123").Length);
        }
    }
}
