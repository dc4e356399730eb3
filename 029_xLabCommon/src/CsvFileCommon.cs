namespace xLab.Common
{
    public abstract class CsvFileCommon
    {
        // Constants representing indexes for properties in SpecialChars
        private const int DelimiterIndex = 0;
        private const int QuoteIndex = 1;

        /// <summary>
        /// Property for the delimiter (normally comma). The value is
        /// specified by element 0 of SpecialChars.
        /// </summary>
        public char Delimiter
        {
            get { return SpecialChars[DelimiterIndex]; }
            set { SpecialChars[DelimiterIndex] = value; }
        }

        /// <summary>
        /// Property for the quote character (normally a double-quote). The value is
        /// specified by element 1 of SpecialChars.
        /// </summary>
        public char Quote
        {
            get { return SpecialChars[QuoteIndex]; }
            set { SpecialChars[QuoteIndex] = value; }
        }

        /// <summary>
        /// Delimiter and Quote read and write elements 0 and 1 of this array by index, so the order
        /// must stay fixed. Elements 2 and 3 are the line-break characters.
        /// </summary>
        protected char[] SpecialChars =
            new char[] { ',', '"', '\r', '\n' };

        protected CsvFileCommon()
        {
        }
    }
}
