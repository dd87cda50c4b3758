/*
 * Defines the INI parsing error type. Every constructor chains to the four-argument one, which
 * builds the message and stores the line number and line text, using 0 and empty text when none is
 * given.
 */
using System;

namespace IniParser.Exceptions
{
    public class ParsingException : Exception
    {
        #region Constructors

        public ParsingException(string msg) : this(msg, 0, string.Empty, null)
        {
        }

        public ParsingException(string msg, Exception innerException) : this(msg, 0, string.Empty, innerException)
        {
        }

        public ParsingException(string msg, int lineNumber, string lineValue) : this(msg, lineNumber, lineValue, null)
        {
        }

        public ParsingException(string msg, int lineNumber, string lineValue, Exception innerException) :
            base(
                string.Format("Error '{2}' while parsing line {1}: '{0}'", lineValue,
                    lineNumber, msg), innerException)
        {
            LineNumber = lineNumber;
            LineValue = lineValue;
        }

        #endregion

        #region Properties

        public int LineNumber { get; private set; }
        public string LineValue { get; private set; }

        #endregion
    }
}
