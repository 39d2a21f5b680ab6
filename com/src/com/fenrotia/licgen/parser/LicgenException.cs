/*
 * Carries a native status code and a message out of the parser's LicgenContext.parse. The
 * fenrotia.licgen wrapper catches it and rethrows its own exception, built from getStatusCode and
 * getMessage. Neither value is passed to the base Exception, so Exception.Message does not return
 * errorMessage.
 */
using System;

namespace com.fenrotia.licgen.parser
{
    public class LicgenException : Exception
    {
        private int statusCode;
        private string errorMessage;

        public LicgenException(int statusCode, string errorMessage)
        {
            this.statusCode = statusCode;
            this.errorMessage = errorMessage;
        }

        public LicgenException()
        {
            statusCode = (int)LicensingConstants.StatusCodes.FENROTIA_LICGEN_SUCCESS;
            errorMessage = "";
        }

        public int getStatusCode()
        {
            return statusCode;
        }

        public string getMessage()
        {
            return errorMessage;
        }
    }
}
