using System;
using com.fenrotia.licgen.parser;

namespace fenrotia.licgen
{
    /// <summary>
    /// Public wrapper over the parser context that rethrows parser failures as this namespace's own
    /// LicgenException.
    /// </summary>
    public class LicgenContext
    {
        /*
        * Initializes a single context for the product
        */
        private com.fenrotia.licgen.parser.LicgenContext _context = new com.fenrotia.licgen.parser.LicgenContext();
        
        /*
        * Parses and runs license lock algorithms against the cryptic string and returns the dot-format input.
        *
        * input: The input cryptic string with "|" separator after every 4 characters with
        * a semi-colon for separating multiple strings
        * return The dot-formatted output string
        * exception LicgenException
        *
        */
        public string Parse(string input)
        {
            try
            {
                return _context.parse(input);
            }
            catch (com.fenrotia.licgen.parser.LicgenException e)
            {
                // Only status code and message carry over; the inner exception is not attached, so
                // its stack trace is lost.
                throw new LicgenException(e.getStatusCode(), e.getMessage());
            }
        }
    }

    /// <summary>
    /// ErrorMessage holds the text; the base Exception.Message is left at its default because no
    /// message is passed to base.
    /// </summary>
    public class LicgenException : Exception
    {
        public int StatusCode { get; internal set; }

        public string ErrorMessage { get; internal set; }
        
        public LicgenException(int statusCode, string errorMessage)
        {
            StatusCode = statusCode;
            ErrorMessage = errorMessage;
        }
    }
}
