/*
 * Wraps one shared HttpClient in callback-style helpers. The string, file and upload overloads
 * fill in defaults (GET where no method is given, empty parameters, null state) and flatten
 * dictionaries into key=value pairs. They then reach the private Send, which builds and sends the
 * request and hands back the body bytes or an exception. DownloadString decodes those bytes as
 * UTF-8, DownloadFile passes them on as they are, and UploadFile drops them and reports only the
 * error. NetworkStatus separately probes a connectivity address and caches the answer for a minute
 * in two static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Net.NetworkInformation;

namespace MelraRel.Utilities
{
    public partial class HttpUtility
    {
        public static void DownloadString(Uri uri, string method, string parameters, DownloadStringCompleted completed, object state)
        {
            // Decodes only on success; on failure the content passed on is null.
            Send(uri, method, parameters, null, delegate (Exception error, byte[] data)
            {
                if (completed != null) completed(error, error == null ? Encoding.UTF8.GetString(data) : null, state);
            });
        }

        public static void DownloadString(Uri uri, string method, Dictionary<string, string> parameters, DownloadStringCompleted completed, object state)
        {
            if (parameters != null && parameters.Count > 0)
            {
                // Pairs are joined without URL escaping, in the dictionary's enumeration order:
                // {a: 1, b: x y} gives "a=1&b=x y"; a null or empty dictionary sends no
                // parameters.
                string[] tmp = new string[parameters.Count];
                int i = 0;
                foreach (KeyValuePair<string, string> kv in parameters)
                {
                    tmp[i] = string.Format("{0}={1}", kv.Key, kv.Value);
                    i++;
                }
                DownloadString(uri, method, string.Join("&", tmp), completed, state);
            }
            else
            {
                DownloadString(uri, method, string.Empty, completed, state);
            }
        }

        /// <summary>
        /// The shorthand overloads that follow default the method to GET where none is given and
        /// the state to null.
        /// </summary>
        public static void DownloadString(Uri uri, DownloadStringCompleted completed)
        {
            DownloadString(uri, "GET", string.Empty, completed, null);
        }

        public static void DownloadString(Uri uri, string parameters, DownloadStringCompleted completed)
        {
            DownloadString(uri, "GET", parameters, completed, null);
        }

        public static void DownloadString(Uri uri, Dictionary<string, string> parameters, DownloadStringCompleted completed)
        {
            DownloadString(uri, "GET", parameters, completed, null);
        }

        public static void DownloadString(Uri uri, string method, Dictionary<string, string> parameters, DownloadStringCompleted completed)
        {
            DownloadString(uri, method, parameters, completed, null);
        }

        public static void DownloadString(Uri uri, string method, string parameters, DownloadStringCompleted completed)
        {
            DownloadString(uri, method, parameters, completed, null);
        }

        public static void DownloadFile(Uri uri, string method, string parameters, DownloadFileCompleted completed, object state)
        {
            // Passes the response bytes on unchanged, together with the error if there was one.
            Send(uri, method, parameters, null, delegate (Exception error, byte[] data)
            {
                if (completed != null) completed(error, data, state);
            });
        }

        public static void DownloadFile(Uri uri, string method, Dictionary<string, string> parameters, DownloadFileCompleted completed, object state)
        {
            if (parameters != null && parameters.Count > 0)
            {
                string[] tmp = new string[parameters.Count];
                int i = 0;
                foreach (KeyValuePair<string, string> kv in parameters)
                {
                    tmp[i] = string.Format("{0}={1}", kv.Key, kv.Value);
                    i++;
                }
                DownloadFile(uri, method, string.Join("&", tmp), completed, state);
            }
            else
            {
                DownloadFile(uri, method, string.Empty, completed, state);
            }
        }

        public static void DownloadFile(Uri uri, DownloadFileCompleted completed)
        {
            DownloadFile(uri, "GET", string.Empty, completed, null);
        }

        public static void DownloadFile(Uri uri, string parameters, DownloadFileCompleted completed)
        {
            DownloadFile(uri, "GET", parameters, completed, null);
        }

        public static void DownloadFile(Uri uri, Dictionary<string, string> parameters, DownloadFileCompleted completed)
        {
            DownloadFile(uri, "GET", parameters, completed, null);
        }

        public static void DownloadFile(Uri uri, string method, Dictionary<string, string> parameters, DownloadFileCompleted completed)
        {
            DownloadFile(uri, method, parameters, completed, null);
        }

        public static void DownloadFile(Uri uri, string method, string parameters, DownloadFileCompleted completed)
        {
            DownloadFile(uri, method, parameters, completed, null);
        }

        public static void UploadFile(Uri uri, byte[] fileData, UploadFileCompleted completed)
        {
            // Defaults to GET; Send still attaches the bytes as the body.
            UploadFile(uri, "GET", null, fileData, completed, null);
        }

        public static void UploadFile(Uri uri, string method, byte[] fileData, UploadFileCompleted completed)
        {
            UploadFile(uri, method, null, fileData, completed, null);
        }

        public static void UploadFile(Uri uri, string method, Dictionary<string, string> parameters, byte[] fileData, UploadFileCompleted completed)
        {
            UploadFile(uri, method, parameters, fileData, completed, null);
        }

        /// <summary>
        /// Every UploadFile overload ends here; the parameters go in the query and the bytes are
        /// the body.
        /// </summary>
        public static void UploadFile(Uri uri, string method, Dictionary<string, string> parameters, byte[] fileData, UploadFileCompleted completed, object state)
        {
            // Pairs are joined unescaped, as in the download overloads.
            string query = parameters == null ? string.Empty : string.Join("&", parameters.Select(kv => string.Format("{0}={1}", kv.Key, kv.Value)));
            // A null fileData becomes an empty array, so the request still counts as carrying a
            // body and the parameters go in the query even for POST.
            Send(uri, method, query, fileData ?? new byte[0], delegate (Exception error, byte[] data)
            {
                if (completed != null) completed(error, state);
            });
        }

        /// <summary>
        /// Sends one request and calls back with the response body, or with the error: from a pool
        /// thread once the request is sent, on the caller's thread when it fails before that. GET,
        /// and any request that carries a body, takes the parameters in the query; other methods
        /// send them as a form body.
        /// </summary>
        private static async void Send(Uri uri, string method, string parameters, byte[] body, Action<Exception, byte[]> done)
        {
            Exception error = null;
            byte[] data = null;
            try
            {
                // A null or empty method means GET; others are upper-cased, so "post" is sent as
                // POST.
                method = string.IsNullOrEmpty(method) ? "GET" : method.ToUpperInvariant();
                bool inQuery = method == "GET" || body != null;
                if (inQuery && !string.IsNullOrEmpty(parameters))
                {
                    UriBuilder builder = new UriBuilder(uri);
                    builder.Query = builder.Query.Length > 1 ? builder.Query.Substring(1) + "&" + parameters : parameters;
                    uri = builder.Uri;
                }
                HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri);
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                }
                else if (!inQuery)
                {
                    // Only non-GET requests without a body reach here; a null parameters string
                    // still sends an empty form body.
                    request.Content = new StringContent(parameters ?? string.Empty, Encoding.UTF8, "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    // A non-success status throws here and is reported as the error, with no body.
                    response.EnsureSuccessStatusCode();
                    data = await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            // Called once, outside the try, so an exception from the callback is not passed back
            // to it as an error.
            done(error, data);
        }

        /// <summary>
        /// One client for every request in the process.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public static void NetworkStatus(Action<bool> callback)
        {
            DownloadStringCompleted OnDownloadStringCompleted = delegate (Exception error, string content, object state)
            {
                // Time and result are recorded when the probe answers, not when it starts.
                lastNetworkStatusCheckTime = DateTime.Now.Ticks;
                lastNetworkStatus = false;
                if (error == null)
                {
                    // Only this exact body counts as online; any other body counts as offline.
                    if (content == "Microsoft NCSI")
                    {
                        lastNetworkStatus = true;
                        if (callback != null) callback(true);
                    }
                    else
                    {
                        if (callback != null) callback(false);
                    }
                }
                else if (callback != null) callback(false);
            };

            DateTime now = DateTime.Now;

            // Ticks are 100 ns, so 600000000 is 60 seconds: a check within a minute of the last
            // one returns the cached result; the check time starts at 0, so the first call always
            // probes.
            if ((now.Ticks - lastNetworkStatusCheckTime) < 600000000L)
            {
                if (callback != null) callback(lastNetworkStatus);
                return;
            }

            // No network interface is up, so this answers false without a request and caches it
            // like a probe result.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                lastNetworkStatusCheckTime = DateTime.Now.Ticks;
                lastNetworkStatus = false;
                if (callback != null) callback(false);
                return;
            }

            // The probe address is a setting (MELRAREL_NCSI_URL), so a run can point it elsewhere.
            Uri uri = new Uri(Environment.GetEnvironmentVariable("MELRAREL_NCSI_URL") ?? "http://www.msftncsi.com/ncsi.txt");
            HttpUtility.DownloadString(uri, OnDownloadStringCompleted);
        }

        /// <summary>
        /// Tick count of the last finished check, compared with DateTime.Now.Ticks above.
        /// </summary>
        private static long lastNetworkStatusCheckTime = 0;
        private static bool lastNetworkStatus = false;
    }
}
