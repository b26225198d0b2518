using System;

namespace Brabebex.Connector.Client.Model
{
    /// <summary>
    /// Exception that is thrown when an Rest API call fails
    /// </summary>
    public class RestApiException : Exception
    {
        /// <seealso cref="Exception(string)"/>
        public RestApiException(string message)
            : base(message)
        {
        }
        /// <seealso cref="Exception(string,Exception)"/>
        public RestApiException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
