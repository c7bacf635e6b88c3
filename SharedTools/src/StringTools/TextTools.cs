namespace SharedTools.StringTools
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;

    public static class TextTools
    {
        ///<summary>
        /// Checks whether a string contains a value, null, or an empty string
        ///</summary>
        ///<param name="s">String to be checked</param>
        ///<returns>True if blank, else false</returns>
        public static bool IsStringEmpty(string s)
        {
            if ((s == null || s == ""))
                return true;
            return false;
        }

        ///<summary>
        /// Extracts telephone numbers from a given string
        ///</summary>
        ///<param name="page">Page string to parse the phone numbers from</param>
        ///<returns>ArrayList of phone numbers</returns>
        public static ArrayList extractTextNumber(string page)
        {
            ArrayList phone_numbers = new ArrayList();

            // The word-to-digit conversion runs here and runs again inside extractPhonenumbers;
            // the second pass finds nothing left to change.
            page = convertTexttoNumber(page);

            phone_numbers = extractPhonenumbers(page);

            return phone_numbers;
        }

        ///<summary>
        /// Converts text to a number value, i.e. one==1, two==2, three==3 etc..
        ///</summary>
        ///<param name="page">String containing converted values.</param>
        ///<returns>The string with number words replaced by digits</returns>
        public static string convertTexttoNumber(string page)
        {
            // Every pass lowercases the whole page, so the returned text is always lowercase, even
            // where no number word occurs.
            page = Regex.Replace(page.ToLower(), @"\bone\b", "1");
            // Only whole words are replaced, so "phone" and "eighteen" stay as they are.
            page = Regex.Replace(page.ToLower(), @"\btwo\b", "2");
            page = Regex.Replace(page.ToLower(), @"\bthree\b", "3");
            page = Regex.Replace(page.ToLower(), @"\bfour\b", "4");
            page = Regex.Replace(page.ToLower(), @"\bfive\b", "5");
            page = Regex.Replace(page.ToLower(), @"\bsix\b", "6");
            page = Regex.Replace(page.ToLower(), @"\bseven\b", "7");
            page = Regex.Replace(page.ToLower(), @"\beight\b", "8");
            page = Regex.Replace(page.ToLower(), @"\bnine\b", "9");
            page = Regex.Replace(page.ToLower(), @"\bzero\b", "0");

            return page;
        }

        ///<summary>
        /// Extracts telephone numbers from a given string
        ///</summary>
        ///<param name="page">Page string to parse the phone numbers from</param>
        ///<returns>ArrayList of phone numbers</returns>
        public static ArrayList extractPhonenumbers(string page)
        {
            //eg.  <body>dasdasd(123)123-4567asdasdasdasdasdasd</body>
            ArrayList numbers = new ArrayList();

            //Convert all text to numbers.
            page = convertTexttoNumber(page);

            //First group; (Only finds one group)
            MatchCollection m = Regex.Matches(page,
                @"(?s)<body>.*?((((\(\d{3}\)?)|(\d{3}))([\s-./]?)(\d{3})([\s-./]?)(\d{4}))).*?</body>");

            // Group 1 is the whole digit run with its separators, so "(123)123-4567" is added
            // exactly as written.
            foreach (Match match in m)
                numbers.Add(match.Groups[1].Value);
            //Second group; (Finds each individual line, removes and non-numerical values, and counts their string length to find a value of 10)

            string[] lines;
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Text = page;
                lines = rtb.Lines;
            }


            foreach (string line in lines)
            {
                // Only digits are counted, so a line such as "a1b2c3d4e5f6g7h8i9j0" also yields a
                // 10-digit number.
                MatchCollection mc = Regex.Matches(line, @"[0-9]"); //Matches of the cells individually

                // Check the phone number length
                if (mc.Count == 10)
                {
                    string s = string.Empty;
                    foreach (Match match in mc)
                        s += match.Value;
                    // A number that sits on its own line inside <body> can be added twice, once by
                    // each pass, because nothing removes duplicates.
                    numbers.Add(s);
                }
                // Otherwise it cannot be a phonenumber, skip this row
            }

            return numbers;
        }

        ///<summary>
        /// Extracts email addresses from a given string
        ///</summary>
        ///<param name="page">Page string to parse the email addresses from</param>
        ///<returns>ArrayList of email addresses</returns>
        public static ArrayList extractEmailAddress(string page)
        {
            ArrayList emailAddresses = new ArrayList();

            // mailto:(.*?)(\?|">) - Extracts the MailTo address
            MatchCollection m = Regex.Matches(page, @"mailto:(.*?)(\?|"">)");

            //Convert the ASCII codes for the email address
            Match ma;

            // Group 1 is the text between "mailto:" and the first "?" or closing quote and angle
            // bracket, and it is decoded from character references before it is added.
            foreach (object o in m)
            {
                ma = (Match)o;
                emailAddresses.Add(convertASCIItoText(ma.Groups[1].Value));
            }

            // http://stackoverflow.com/questions/201323/what-is-the-best-regular-expression-for-validating-email-addresses/201378#201378
            m = Regex.Matches(page, @"[_a-zA-Z0-9-]+(\.[_a-zA-Z0-9-]+)*@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*\.(([0-9]{1,3})|([a-zA-Z]{2,3})|(aero|coop|info|museum|name))\b");

            //Loop through and retrieve all matches
            foreach (object o in m)
            {
                ma = (Match)o;
                emailAddresses.Add(ma.Value);
            }

            return emailAddresses;
        }

        ///<summary>
        /// Converts ASCII values to text from a page. i.e. "&#x48" would convert to the text representation for UTF-8 or ASCII
        ///</summary>
        ///<param name="c">A string containing ASCII code values</param>
        ///<returns>Returns a string with text values replaced with the text values</returns>
        public static string convertASCIItoText(string c)
        {
            string s = c;

            // The buffer is sized by the input length, so it is always at least as large as the
            // number of "&#...;" matches.
            byte[] letterBytes = new byte[c.Length];
            string[] spl = new string[c.Length];

            //Replace each reference by its character; the text around the references is kept
            MatchCollection m = Regex.Matches(c, "&#(.*?);");
            for (int i = 0; i < m.Count; i++)
            {
                // A hexadecimal form such as "&#x48;" is read in base 16. byte.Parse throws for
                // values above 255, and that exception escapes this method.
                string code = m[i].Groups[1].Value;
                letterBytes[i] = code.StartsWith("x", StringComparison.OrdinalIgnoreCase) ? Convert.ToByte(code.Substring(1), 16) : byte.Parse(code);
                s = s.Replace(m[i].Value, ((char)letterBytes[i]).ToString());
            }

            return s;
        }

        ///<summary>
        /// Extracts URLS addresses from a given string
        ///</summary>
        ///<param name="text">string to parse the url addresses from</param>
        ///<returns>ArrayList of URLs</returns>
        public static ArrayList extractURLs(string text)
        {
            ArrayList URLList = new ArrayList();

            MatchCollection m =
                Regex.Matches(
                    text,
                    @"(http|ftp|https):\/\/[\w\-_]+(\.[\w\-_]+)+([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?");

            //Loop through and retrieve all matches
            foreach (Match ma in m)
            {
                URLList.Add(ma.Value);
            }

            return URLList;
        }


        ///<summary>
        /// Extracts Dates from a string
        ///</summary>
        ///<param name="text">Date from text string</param>
        public static ArrayList extractDates(string text)
        {
            ArrayList dates = new ArrayList();

            // Year-month-day, day/month/year or month/day/year (one separator of "-", "/" or "."),
            // or a day with a month name or its short form, in either order.
            string month = @"(Jan(uary)?|Feb(ruary)?|Mar(ch)?|Apr(il)?|May|June?|July?|Aug(ust)?|Sep(tember)?|Oct(ober)?|Nov(ember)?|Dec(ember)?)";
            MatchCollection m = Regex.Matches(text,
                @"\b(\d{4}(?<s>[-/.])\d{1,2}\k<s>\d{1,2}|\d{1,2}(?<s>[-/.])\d{1,2}\k<s>(\d{4}|\d{2})|\d{1,2} " + month + @"(,? \d{4})?|"
                + month + @" \d{1,2}(,? \d{4})?)\b");

            //Loop through and retrieve all matches
            foreach (Match ma in m)
            {
                dates.Add(ma.Value);
            }

            return dates;
        }

        /// <summary>
        /// Converts a colour into hex HTML formatted colours
        /// </summary>
        /// <param name="actColor">The colour that hex will be found for</param>
        /// <returns></returns>
        public static string ColorToHex(Color actColor)
        {
            // Each channel is padded to two digits, so Color.FromArgb(10, 255, 0) gives "#0AFF00".
            return "#" + IntToHex(actColor.R, 2) + IntToHex(actColor.G, 2) + IntToHex(actColor.B, 2);

        }

        /// <summary>
        /// Converts a integer value into a hexidecimal code value.
        /// </summary>
        /// <param name="hexint">The integer value that will be converted into hex</param>
        /// <returns></returns>
        public static string IntToHex(int hexint)
        {
            int count = 1;
            int hexValue;
            string hex = "";
            // The loop runs while hexint + 15 > 16^(count-1), so for 0 it emits a single "0". For
            // 255 it runs twice and returns "FF".
            while (((hexint + 15) > Math.Pow(16.00, count - 1)))
            {
                hexValue = (int)(hexint % Math.Pow(16.00, count));
                hexValue = (int)(hexValue / Math.Pow(16.00, count - 1));
                if (hexValue > 9)
                {
                    // Adding 55 maps 10 to 15 onto 'A' to 'F'; adding 48 maps 0 to 9 onto '0' to
                    // '9'.
                    hex += ((char)(hexValue + 55));
                }
                else
                {
                    hex += ((char)(hexValue + 48));
                }
                // Subtracting the digit only makes the loop condition shrink; the next digit comes
                // from modulo the next power, so the low digits never affect it.
                hexint -= hexValue;
                count++;
            }
            // Digits are produced least significant first, so the string is reversed before it is
            // returned.
            return ReverseString(hex);
        }

        /// <summary>
        /// Reverses a string passed into this function
        /// </summary>
        /// <param name="inStr">String to be reversed</param>
        /// <returns>Returns the reversed version of the original string</returns>
        public static string ReverseString(string inStr)
        {
            string rev = "";

            for (int i = inStr.Length - 1; i >= 0; i--)
            {
                rev += inStr[i];
            }

            return rev;
        }

        /// <summary>
        /// Converts a integer passed into this function into a hexidecimal value
        /// </summary>
        /// <param name="hexint">The integer value that is to be converted into hex</param>
        /// <param name="length">The length that output hex will be</param>
        /// <returns>Returns the hexidecimal code that was generated from the input</returns>
        public static string IntToHex(int hexint, int length)
        {
            string cand = IntToHex(hexint);
            string addzeros = "";
            // Only pads and never truncates, so a value wider than length keeps all its digits.
            if (cand.Length < length)
            {
                for (int i = 0; i < length - cand.Length; i++)
                {
                    addzeros += "0";
                }
            }
            return addzeros + cand;
        }

        /// <summary>
        /// Trims the whitespace of the string passed into this function
        /// </summary>
        /// <param name="s">String to be trimmed</param>
        /// <returns>Returns a trimed version of the input string</returns>
        public static string NS(string s)
        {
            if (null == s) return "";
            // Only the space character is trimmed; tabs and newlines are kept.
            return s.TrimStart(' ').TrimEnd(' ');
        }

        /// <summary>
        /// Trims white space off the value of the given attribute
        /// </summary>
        /// <param name="a">The XML attribute that will have whitespace removed from</param>
        /// <returns>Returns the attribute value without any whitespace at the beginning or end</returns>
        public static string NS(XmlAttribute a)
        {
            if (null == a) return "";
            if (null != a.Value) return NS(a.Value);
            else return "";
        }

        /// <summary>
        /// Trunctuates a string to remove end values and return only a specific lenght of text.
        /// </summary>
        /// <param name="s">String that will be option for truncuation</param>
        /// <param name="length">The length of the returned string should the input surpass the length</param>
        /// <returns>Returns the truncuated string value</returns>
        public static string TruncString(string s, int length)
        {
            s = TextTools.NS(s);
            // NS never returns null, so this check never fires; a null input gives "".
            if (null == s) return "";
            if (s.Length > length)
            {
                return s.Substring(0, length);
            }
            return s;
        }

        /// <summary>
        /// Converts a string passed into this function into a double
        /// </summary>
        /// <param name="s">String to be changed into a double</param>
        /// <returns>Returns the double value of the input</returns>
        public static double GetDoubleFromString(string s)
        {
            if (null == s || s == "") return 0;
            try
            {
                // Parsing uses the current culture, so "1,5" and "1.5" can give different results
                // on different machines. Any parse failure returns 0.
                return double.Parse(s);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Converts a string passed into this function into a double rounded to a maximum number of decimal digits
        /// </summary>
        /// <param name="strDouble">String to be changed into a double</param>
        /// <param name="maxNoDecimalDigits">Maximum number of decimal digits</param>
        /// <returns>Returns the double value of the input</returns>
        public static double ParseToMaxNDigits(string strDouble, int maxNoDecimalDigits)
        {
            // A fixed en-US format is used, so '.' is always the decimal separator here, whatever
            // the machine's culture.
            NumberFormatInfo numInfo = new CultureInfo("en-US", false).NumberFormat;
            numInfo.NumberDecimalDigits = maxNoDecimalDigits;

            double result = 0;
            try
            {
                result = double.Parse(strDouble, numInfo);
            }
            catch { };
            // The "N" format rounds to maxNoDecimalDigits and adds group separators, which the
            // en-US parse accepts, so 1234.5678 with 2 gives 1234.57.
            string newDouble = result.ToString("N", numInfo);
            result = double.Parse(newDouble, numInfo);
            return result;
        }

        /// <summary>
        /// Throws on null input, unlike escapeCharacters.
        /// </summary>
        public static string XMLSafe(string text)
        {
            // '&' must be replaced first; otherwise the '&' in the entities added after it would
            // be escaped again.
            text = Regex.Replace(text, "&", "&amp;");
            text = Regex.Replace(text, "<", "&lt;");
            text = Regex.Replace(text, ">", "&gt;");
            // '%' is replaced by a word, not an entity, so the output cannot be turned back into
            // the input.
            text = Regex.Replace(text, "%", " percent");
            text = Regex.Replace(text, "'", "&apos;");
            text = Regex.Replace(text, "\"", "&quot;");
            return text;
        }

        /// <summary>
        /// Converts characters due to the possibility of problems.
        /// </summary>
        /// <param name="text">Text to be converted</param>
        /// <returns>Returns the new converted string</returns>
        public static string escapeCharacters(string text)
        {
            // Null is returned unchanged.
            if (text != null)
            {
                try
                {
                    text = System.Text.RegularExpressions.Regex.Replace(text, "&", "&amp;"); //General
                    text = System.Text.RegularExpressions.Regex.Replace(text, "\"", "&quot;");
                    text = System.Text.RegularExpressions.Regex.Replace(text, "<", "&lt;");
                    text = System.Text.RegularExpressions.Regex.Replace(text, ">", "&gt;");
                    // Single quotes are doubled for SQL literals rather than turned into an XML
                    // entity, so this output is not the same as XMLSafe.
                    text = System.Text.RegularExpressions.Regex.Replace(text, "'", "''"); //For SQL
                }
                catch { }
            }
            return text;
        }

        /// <summary>
        /// Takes a UTF8 formatted string and returns the string without any UTF-8 problematic characters
        /// </summary>
        /// <param name="characters">UTF-8 byte array</param>
        /// <returns>Parsed string without UTF-8 problematic characters</returns>
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        /// <summary>
        /// Parses a string for UTF-8 byte order problems.
        /// </summary>
        /// <param name="pXmlString">The text to be converted to UTF-8</param>
        /// <returns>As UTF-8 byte encoded string.</returns>
        public static string StringToUTF8(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // Encoding to UTF-8 and straight back returns the same text, except that unpaired
            // surrogates become U+FFFD.
            byte[] utf8Bytes = encoding.GetBytes(pXmlString);

            return UTF8ByteArrayToString(utf8Bytes);
        }


        //Some wierd unknown characters need to be removed before the error log is inseted in a DB


        /// <summary>
        /// Removes non-standard unicode characters from a string.
        /// </summary>
        /// <remarks>This removes characters that will cause problems with database error reporting.</remarks>
        /// <param name="text">Text to be processed.</param>
        /// <returns>Returns a string without Unicode characters</returns>
        public static string removeNonStandardCharacters(string text)
        {
            StringBuilder edited = new StringBuilder();
            char ch;
            //Loop through all characters in the original text
            foreach (char c in text)
            {
                ch = c;
                //add only the chars considered standard
                if (ch < 128)
                {
                    edited.Append(ch);
                }
            }
            return edited.ToString();
        }
    }
}
