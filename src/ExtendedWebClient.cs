using System;
using System.Net;

namespace RalbeTia.Models
{
    /// <summary>
    /// A WebClient whose requests time out after the given number of milliseconds.
    /// </summary>
    internal class ExtendedWebClient : WebClient
    {
        private readonly int intTimeout;

        public ExtendedWebClient(int timeout)
        {
            intTimeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest webRequest = base.GetWebRequest(address);
            webRequest.Timeout = intTimeout;
            return webRequest;
        }

    } // End ExtendedWebClient

} // End RalbeTia.Models
