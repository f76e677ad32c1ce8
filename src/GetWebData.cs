/*
 * Downloads the page at the shared Url with the current Windows credentials and returns its body
 * as text, or returns the exception message if the request or the read fails.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace RalbeTia.Models
{
    [Serializable()]
    static class GetWebData
    {
        /// <summary>
        /// Url is shared static state. It must be set before GetWebPage is called and applies to
        /// every later call until it is changed.
        /// </summary>
        private static string _url;
        [System.ComponentModel.DefaultValue("")]
        public static string Url
        {
            get
            {
                return _url;
            }

            set
            {
                _url = value;
            }
        }

        public static string GetWebPage()
        {
            try
            {
                using (var Client = new ExtendedWebClient(10000))
                {
                    Client.Credentials = CredentialCache.DefaultNetworkCredentials;
                    using (Stream Data = Client.OpenRead(Url))
                    {
                        return StreamToString(Data);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteTxtLogEntry("Error Getting " + Url + " - GetWebPage", true, ex);
                LogWriter.WriteEventLogEntry("Error Getting " + Url + " - GetWebPage", true, false, ex);
                // Callers receive a string either way, so an error message cannot be told apart
                // from page content by type alone.
                return ex.Message;
			}
        }

        private static string StreamToString(Stream stream)
        {
            try
            {
                // The body is decoded as UTF-8 whatever charset the server sends. Disposing the
                // reader also disposes the response stream.
                using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteTxtLogEntry("Error Streaming Page Output To String - StreamToString", true, ex);
                LogWriter.WriteEventLogEntry("Error Streaming Page Output To String - StreamToString", true, false, ex);
                return ex.Message;
			}
       }

    }
}
