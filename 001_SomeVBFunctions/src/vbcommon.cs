/*
 * Converts arbitrary values to strings and doubles with blank or zero fallbacks, pads, centres and
 * repeats text, splits text on a one-character delimiter, hashes a password with SHA-1, and
 * formats amounts into fixed-width display text. myformat ties most of these together: it parses
 * its input through myCdbl, which reads its text through mycstr, and builds its output with repl,
 * strtok and padr. The methods are static and share no state, so they can be called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SomeVBFunctions
{
    [StandardModule]
    public sealed class vbcommon
    {
        /// <summary>
        /// Hash the password with SHA-1
        /// </summary>
        public static string GetEncryptedPassword(string user, string pwd)
        {
            // Each character becomes one byte from its Strings.Asc code. A character whose code is
            // outside 0–255 makes the checked cast throw OverflowException, so only single-byte
            // characters can be hashed.
            byte[] encpwd = new byte[pwd.Length];
            int last = pwd.Length - 1;
            int i;
            for (i = 0; i <= last; i++)
                encpwd[i] = checked((byte)Strings.Asc(pwd.Substring(i, 1)));
            SHA1CryptoServiceProvider s = new SHA1CryptoServiceProvider();
            byte[] sha1 = s.ComputeHash(encpwd);
            // The 20-byte digest is turned into a 20-character string by mapping each byte through
            // Strings.Chr, not into hex, so the result can contain non-printing characters.
            string sha2 = "";
            for (i = 0; i <= sha1.Length - 1; i++)
                sha2 = sha2 + Conversions.ToString(Strings.Chr(sha1[i]));
            return sha2;
        }

        /// <summary>
        /// Convert anything to double
        /// </summary>
        public static double myCdbl(object num)
        {
            // The trimmed text from mycstr must pass IsNumeric to be converted. Anything else,
            // including null, DBNull and conversion errors, yields 0: " 12.5 " gives 12.5 and
            // "abc" gives 0.
            double result;
            try
            {
                if (Versioned.IsNumeric(Strings.Trim(mycstr(num))))
                    result = Conversions.ToDouble(Strings.Trim(mycstr(num)));
                else
                    result = 0d;
            }
            catch (Exception)
            {
                result = 0d;
            }
            return result;
        }

        /// <summary>
        /// Convert a string to a predetermined length string by effectively padding it. If predetermined length
        /// is shorter than the received string, the excess part in the right side of the received string is truncated
        /// </summary>
        public static string padl(object pstr1, int plen)
        {
            if (plen > 0)
            {
                // Appending plen+10 spaces makes the string at least plen long, so Mid always
                // returns exactly plen characters: padl("abc", 5) gives "abc  " and padl("abcdef",
                // 3) gives "abc". A zero or negative plen gives "".
                string x = Conversions.ToString(pstr1) + Strings.Space(plen + 10);
                return Strings.Mid(x, 1, plen);
            }

            return "";
        }

        /// <summary>
        /// see the comments for padl
        /// </summary>
        public static string padc(object pstr1, int plen)
        {
            if (plen > 0)
            {
                int length, margin, halfWidth, halfLength;
                string pstr = Conversions.ToString(pstr1);
                length = Strings.Len(pstr);
                // Math.Round uses banker's rounding, so halves go to the even neighbour. For "ab"
                // in width 7, halfLength is 1, halfWidth is Round(3.5)=4 and margin is 3, giving "
                // ab   " (8 chars), which padl cuts to "   ab  ".
                halfLength = (int) Math.Round(length / 2d);
                halfWidth = (int) Math.Round(plen / 2d);
                margin = halfWidth - halfLength;
                // When the text is wider than plen the margin is negative, Spac returns nothing,
                // and padl truncates the text from the right.
                string t = Spac(margin) + pstr + Spac(margin);
                t = padl(t, plen);
                return t;
            }

            return "";
        }

        /// <summary>
        /// get space in the given number. Returns 1 space if space number is not given as input
        /// </summary>
        public static string Spac(int lens = 1)
        {
            int counter;
            string tspac = "";
            // The loop runs zero times for a zero or negative count, so Spac and repl then return
            // an empty string.
            for (counter = 1; counter <= lens; counter++)
                tspac += " ";
            return tspac;
        }

        /// <summary>
        /// This is repetition substitute similar to VC's spac
        /// </summary>
        public static string repl(string rpchar, int NUM = 1)
        {
            int counter;
            string trpl = "";
            // rpchar may be longer than one character; the result is NUM copies of it joined
            // together.
            for (counter = 1; counter <= NUM; counter++)
                trpl += rpchar;
            return trpl;
        }

        /// <summary>
        /// Essentially padding to left.
        /// </summary>
        public static string padr(object pstr1, int plen)
        {
            string pstr;
            if (pstr1 == null)
                pstr = "";
            else
                pstr = Conversions.ToString(pstr1);
            // PadLeft right-aligns the text in plen columns, after null has been turned into "".
            // Text that is already longer is returned unchanged, and a negative plen makes PadLeft
            // throw.
            pstr = pstr.PadLeft(plen);
            return pstr;
        }

        /// <summary>
        /// Find a substring whose delimiters are `. pos 2 would give 2nd substring's value
        /// </summary>
        public static string strtok(int pos, string strval, string token = "`")
        {
            int i;
            bool t = false;
            int cnt = 0;
            string ret = "";
            // Positions are 1-based. ret collects the characters since the last token and is reset
            // at each token, and the scan stops at the pos-th token, returning the field before
            // it. Only a one-character token can match, because each step compares a single
            // character. strtok(2, "a`b`c") returns "b".
            for (i = 1; !t & i <= Strings.Len(strval); i++)
            {
                if (Strings.Mid(strval, i, 1) == token)
                {
                    cnt += 1;
                    if (cnt == pos)
                    {
                        t = true;
                        break;
                    }
                    else
                        ret = "";
                }
                else
                    ret += Strings.Mid(strval, i, 1);
            }

            // If the string ends before the pos-th token, the trailing field is kept only when
            // exactly pos-1 tokens were seen: strtok(3, "a`b`c") returns "c", while strtok(4,
            // "a`b`c") returns "".
            if (!t && cnt < pos - 1)
                ret = "";
            return ret;
        }

        public static string mycstr(object chkstr, object chkstr1)
        {
            string result = null;
            try
            {
                // null and DBNull both become an empty string; any other value goes through
                // Conversions.ToString.
                if (chkstr == null)
                {
                    result = "";
                }
                else if (chkstr == DBNull.Value)
                {
                    result = "";
                }
                else
                {
                    result = Conversions.ToString(chkstr);
                }

                
                // The fallback chkstr1 replaces an empty result, so mycstr(x, "-") gives "-" for
                // null, DBNull or empty text.
                if (String.IsNullOrEmpty(result) && !Information.IsNothing(chkstr1))
                    result = Conversions.ToString(chkstr1);
            }
            catch (Exception exception)
            {
                // Errors are swallowed. The exception is recorded with ProjectData so that Err can
                // be checked, and is then cleared; unless Err reports number 94, the result stays
                // null.
                ProjectData.SetProjectError(exception);
                if (Information.Err().Number == 94)
                    result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }
        
        public static string mycstr(object chkstr)
        {
            // Passing "" as the fallback means empty input simply stays empty.
            return mycstr(chkstr, "");
        }

        /// <summary>
        /// Format
        /// </summary>
        public static string myformat(object chamt, int amttype, bool showdc, bool showzero, int nochar, bool showunit, bool IndianCommaStyle, int DECIMALPLACES)
        {
            bool iszero = false;
            int declen;
            // Round-tripping through a format with at most seven decimals drops any precision
            // beyond that before the widths are measured.
            double amount = myCdbl(Strings.Format(myCdbl(chamt), "###########################.#######"));
            int slen, clen, i, j;
            string fstr;
            bool commafirst;
            string str;
            int k;
            string intPart;
            string decPart;
            int dot;
            int signpos;
            string initpart;
            int r;
            string head;
            string tail;
            // With -1, the decimal count follows amttype: type 2 gets 3 places when showunit is
            // set and 2 otherwise, type 1 gets 0, and any other type keeps -1. An explicit 0
            // forces the whole-number path by switching amttype to 1.
            if (DECIMALPLACES == -1)
            {
                if (amttype == 2)
                {
                    if (showunit)
                        DECIMALPLACES = 3;
                    else
                        DECIMALPLACES = 2;
                }
                else if (amttype == 1)
                    DECIMALPLACES = 0;
            }
            else
            {
                if (DECIMALPLACES == 0)
                {
                    showunit = false;
                    amttype = 1;
                }
            }

            commafirst = true;
            declen = 0;

            // declen counts the characters beyond the integer digits: the point and the decimals,
            // 3 for " Dr" or " Cr", and one comma for each of the thresholds 1,000, 100,000,
            // 10,000,000 and 1,000,000,000.
            if (DECIMALPLACES > 0)
                declen += DECIMALPLACES + 1;
            if (showdc)
                declen += 3;
            clen = 0;
            if (Math.Abs(amount) >= 1000d)
            {
                declen += 1;
                clen += 1;
            }

            if (Math.Abs(amount) >= 100000d)
            {
                declen += 1;
                clen += 1;
            }

            if (Math.Abs(amount) >= 10000000)
            {
                declen += 1;
                clen += 1;
            }

            if (Math.Abs(amount) >= 1000000000.0)
            {
                declen += 1;
                clen += 1;
            }

            // slen is the length of the amount rounded to a whole number, including any minus
            // sign. Amounts that round to zero format to an empty string and count as 0.
            slen = Strings.Len(Strings.Trim(Strings.Format(amount, "############")));
            i = 0;
            if (nochar > 0)
            {
                // When the text would not fit in nochar, each pass drops one feature in a fixed
                // order: the Dr/Cr suffix, then the commas, then the decimals. A fourth pass
                // returns nochar asterisks instead. For 1234567.89 with 2 decimals and showdc in
                // 12 columns, the width is 7+3+3+2=15; dropping the suffix brings it to 12, so the
                // loop stops there.
                while (slen + declen > nochar)
                {
                    i += 1;
                    switch (i)
                    {
                        case 1:
                            {
                                if (showdc)
                                {
                                    showdc = false;
                                    declen -= 3;
                                }

                                break;
                            }

                        case 2:
                            {
                                commafirst = false;
                                declen -= clen;
                                break;
                            }

                        case 3:
                            {
                                if (DECIMALPLACES > 0)
                                {
                                    declen -= DECIMALPLACES + 1;
                                    DECIMALPLACES = 0;
                                    amttype = 1;
                                }

                                break;
                            }

                        default:
                            {
                                return repl("*", nochar);
                            }
                    }
                }
            }

            // The sign is remembered and the amount made absolute, so every branch formats a
            // positive number and adds the sign itself. It is shown as "-", or, when showdc is
            // set, as " Cr" for negative and " Dr" for non-negative amounts.
            signpos = amount < 0 ? 1 : 0;
            amount = Math.Abs(amount);
            if (amount == 0d)
                iszero = true;
            if (amttype == 2)
            {
                // The pattern "0." followed by DECIMALPLACES-1 optional digits and a final 0
                // produces the decimals. strtok(2, …, ".") reads the text after the point, and if
                // nothing follows, the amount is reformatted with exactly DECIMALPLACES zeros.
                fstr = repl("#", DECIMALPLACES - 1);
                initpart = repl("0", DECIMALPLACES);
                string buffer = Strings.Format(amount, "###################0." + fstr + "0");
                decPart = strtok(2, buffer, ".");
                j = Strings.Len(decPart);
                if (j == 0)
                    buffer = Strings.Format(amount, "###################0." + initpart);
                slen = Strings.Len(buffer);
                dot = Strings.InStr(1, buffer, ".");
                intPart = Strings.Mid(buffer, 1, dot - 1);
                k = Strings.Len(intPart);
                // commafirst is cleared only by the width loop. When it is set, the first comma
                // goes before the last three integer digits, and further commas go every 2 digits
                // (Indian style) or every 3 digits, moving left. 1234567.89 becomes "1234,567.89",
                // then "12,34,567.89" in Indian style or "1,234,567.89" otherwise.
                if (commafirst)
                {
                    if (k > 3)
                    {
                        head = Strings.Mid(buffer, 1, dot - 4);
                        tail = Strings.Mid(buffer, dot - 3);
                        head += "," + tail;
                        buffer = head;
                        dot = Strings.InStr(1, buffer, ",");
                        if (IndianCommaStyle)
                            dot -= 2;
                        else
                            dot -= 3;
                        int step;
                        if (IndianCommaStyle)
                            step = 2;
                        else
                            step = 3;
                        // r stops at 2, so no comma is ever placed before the first digit.
                        for (r = dot; r >= 2; r -= step)
                        {
                            slen = Strings.Len(buffer);
                            head = Strings.Mid(buffer, 1, r - 1);
                            tail = Strings.Mid(buffer, r);
                            head += "," + tail;
                            buffer = head;
                        }
                    }
                }

                if (!showdc)
                {
                    if (signpos == 0)
                        str = buffer;
                    else
                        str = "-" + buffer;
                }
                else if (signpos == 0)
                {
                    str = buffer + " Dr";
                }
                else
                {
                    str = buffer + " Cr";
                }

                // A zero amount shows its formatted digits, with no sign or suffix, when showzero
                // is set, and an empty string otherwise.
                if (iszero)
                {
                    if (showzero)
                        str = buffer;
                    else
                        str = "";
                }
            }
            else if (amttype == 4)
            {
                string t = "";
                // Type 4 splits the amount into whole twelves and a remainder: 27 gives "2.3 ".
                // Single-digit remainders get a trailing space, so the remainder always takes two
                // characters.
                r = (int) Math.Round(amount % 12d);
                if (r < 10)
                    fstr = mycstr(r) + " ";
                else
                    fstr = mycstr(r);
                if (signpos != 0)
                {
                    amount = Math.Abs(amount);
                    t = "-";
                }

                str = mycstr(Math.Floor(amount / 12d)) + "." + fstr;
                if (nochar > 0)
                {
                    if (Strings.Len(Strings.Trim(str)) > nochar)
                        str = repl("*", nochar);
                    else
                        str = padr(str, nochar);
                }

                // The minus sign is added after the nochar width check and padding.
                if (signpos != 0)
                    str = t + str;
            }
            else
            {
                // This path rounds through the integer format and reparses. An amount that rounds
                // to zero formats to empty, which myCdbl turns into 0. No commas are inserted
                // here.
                fstr = Conversions.ToString(myCdbl(Strings.Format(amount, "############")));
                if (!showdc)
                {
                    if (signpos == 0)
                        str = fstr;
                    else
                        str = "-" + fstr;
                }
                else if (signpos == 0)
                {
                    str = fstr + " Dr";
                }
                else
                {
                    str = fstr + " Cr";
                }

                if (iszero)
                {
                    if (showzero)
                        str = "0";
                    else
                        str = "";
                }
            }

            // The result is right-aligned in nochar columns by padr; with nochar 0 or less it is
            // returned as built.
            if (nochar > 0)
                return padr(str, nochar);

            return str;
        }
    }
}
