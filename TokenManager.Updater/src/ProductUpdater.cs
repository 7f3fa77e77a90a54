/*
 * Talks to an update server over HTTP GET: one call reports install information and discards the
 * reply, the other asks whether a newer version exists and deserializes the JSON reply into the
 * nested response types. Both build the query string by appending the caller's value to the given
 * URI and read the whole body. Both log failures through the shared static logger instead of
 * throwing.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;

namespace TokenManager.Updater
{
    public class ProductUpdater
    {
        private static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(ProductUpdater));

        /// <summary>
        /// Numeric status values the server may place in UpdateResponse.code.
        /// </summary>
        public class Code
        {
            public const int SUCCESSFULL = 200;
            public const int SUCCESSFULL_BUT_NOT_GOOD = 201;
            public const int BAD_REQUEST = 400;
            public const int INTERNAL_SERVER_ERROR = 500;
        }

        public class CheckUpdateParameter
        {
            public string currentVersion { get; set; }
        }

        /// <summary>
        /// Newtonsoft maps the JSON keys onto these properties by name, and response stays null
        /// when the reply omits it.
        /// </summary>
        public class UpdateResponse
        {
            public int code { get; set; }
            public string message { get; set; }
            public UpdateMeta response { get; set; }
        }

        public class UpdateMeta 
        {
            public string appName { get; set; }
            public string version { get; set; }
            public string releaseDate { get; set; }
            public string fileSize { get; set; }
            public string url { get; set; }
        }

        public static void SendInstallInfo(string uri, string req)
        {
            // The info value is appended as given, so it must already be valid inside a query
            // string.
            var httpWebRequest = (HttpWebRequest)WebRequest.Create($"{uri}?info={req}");
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";

            try
            {
                using (var responseStream = httpWebRequest.GetResponse().GetResponseStream())
                {
                    if (responseStream != null)
                        using (var sr = new StreamReader(responseStream))
                        {
                            // The body is read and ignored; an HTTP error status or network
                            // failure surfaces from GetResponse as an exception caught below.
                            sr.ReadToEnd();
                        }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Check update error - " + ex.Message);
            }
        }

        public static UpdateResponse CheckForNewVersion(string uri, string version)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create($"{uri}?currentVersion={version}");
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";

            try
            {
                using (var responseStream = httpWebRequest.GetResponse().GetResponseStream())
                {
                    if (responseStream != null)
                        using (var sr = new StreamReader(responseStream))
                        {
                            var jsonOutput = sr.ReadToEnd();
                            try
                            {
                                return JsonConvert.DeserializeObject<UpdateResponse>(jsonOutput);
                            }
                            catch (Exception ex)
                            {
                                // A body that is not valid JSON is logged here and falls through
                                // to the null return.
                                _log.Error("Cannot parse response - " + ex.Message);
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Check update error - " + ex.Message);
            }

            // Null means the check did not complete, so callers must test for it before reading
            // code or response.
            return null;
        }

    }
}
