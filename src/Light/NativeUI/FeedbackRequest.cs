/*
 * Sends a feedback ticket as a POST carrying the app id, the contact text, the message and a
 * platform and version string. It also checks that strings carry visible text.
 */
using Light;
using Light.API;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Light.API.Server;

namespace Light.NativeUI
{
    public static class FeedbackRequest
    {
        /// <summary>
        /// Returns false if any value is null, empty or whitespace-only, and true when no values
        /// are given.
        /// </summary>
        public static bool IsValidStrings(params string[] values)
        {
            foreach (var str in values)
                if (string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str))
                    return false;
            return true;
        }

        public static async Task<HttpClients.ResponseEventArgs> Request(string contacts, string ticket_content)
        {
            try
            {
                var client = new HttpClients.PostClient(new Dictionary<string, object>() { { "app_id", AppIdentification.GetAppId() }, { "contacts", contacts }, { "content", ticket_content }, { "version_info", Strings.PLATFORM + ", " + Strings.APP_VERSION } });
                return await client.DownloadStringAsync(new Uri(HOST + Methods.FEEDBACK, UriKind.Absolute));
            }
            catch(Exception ex)
            {
                // Failures, including a bad URI, come back as a response built from the exception
                // instead of being thrown.
                return new HttpClients.ResponseEventArgs(ex);
            }
        }
    }
}
