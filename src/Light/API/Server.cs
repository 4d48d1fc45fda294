/*
 * Talks to the game's web service over POST. LoadAppId registers the install and returns the
 * AppIdentity that SendStatistics and TrySync then send with every request. Each call signs its
 * data with Hash.GetCustomHash, sends the hash and time along with it, and posts to HOST plus a
 * Methods name. The reply is XML: a Status of ok returns the result, any other Status throws
 * BadRequestException with the Message text, and a transport error is rethrown as Exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using VelraRio;
using Light.API.Exceptions;
using static System.String;

namespace Light.API
{
    /// <summary>
    /// Id and token issued by LoadAppId and sent back as app_id and token.
    /// </summary>
    public struct AppIdentity
    {
        public int AppId { get; set; }

        public string Token { get; set; }
    }

    public static class Server
    {
        public static async Task<AppIdentity> LoadAppId(string os, string display, string version_info)
        {
            var hash = Hash.GetCustomHash(Empty);

            var postClient = new HttpClients.PostClient(new Dictionary<string, object>()
            {
                { "hash", hash.hash },
                { "time", hash.time },
                { "os", os },
                { "display", display },
                { "version_info", version_info }
            });

            var response = await postClient.DownloadStringAsync(new Uri(HOST + Methods.GET_APP_ID));

            if (response.Error is null)
            {
                var xml = XDocument.Parse(response.Result).Root;

                // A missing Status, AppId, Token or Message element makes .Value throw
                // NullReferenceException, and a non-numeric AppId makes int.Parse throw.
                if (xml.Element("Status").Value == "ok")
                    return new AppIdentity
                    {
                        AppId = int.Parse(xml.Element("AppId").Value),
                        Token = xml.Element("Token").Value
                    };
                else throw new BadRequestException(xml.Element("Message").Value);
            }
            else throw new Exception(response.Error.Message, response.Error);
        }

        public static async Task<bool> SendStatistics(AppIdentity identity, XDocument xml)
        {
            var data = xml.ToString();
            // The hash covers the same string that is sent as data.
            var hash = Hash.GetCustomHash(data);

            var postClient = new HttpClients.PostClient(new Dictionary<string, object>()
            {
                { "hash", hash.hash },
                { "time", hash.time },
                { "app_id", identity.AppId },
                { "token", identity.Token },
                { "data", data }
            });

            var response = await postClient.DownloadStringAsync(new Uri(HOST + Methods.UPDATE_STATISTICS));

            if (response.Error is null)
            {
                var xmlResponse = XDocument.Parse(response.Result).Root;
                // Returns true on ok and throws otherwise, so the result is never false.
                if (xmlResponse.Element("Status").Value == "ok")
                    return true;
                else throw new BadRequestException(xmlResponse.Element("Message").Value);
            }
            else throw new Exception(response.Error.Message, response.Error);
        }

        public static async Task<XDocument> TrySync(AppIdentity identity, string google_id)
        {
            // The Google id is sent Base64-encoded, and the encoded string is what gets hashed.
            var data = Base64Encode(google_id);
            var hash = Hash.GetCustomHash(data);

            var postClient = new HttpClients.PostClient(new Dictionary<string, object>()
            {
                { "hash", hash.hash },
                { "time", hash.time },
                { "app_id", identity.AppId },
                { "token", identity.Token },
                { "google_id", data }
            });

            var response = await postClient.DownloadStringAsync(new Uri(HOST + Methods.DATA_SYNC));

            if (response.Error is null)
            {
                var xml = XDocument.Parse(response.Result);
                var root = xml.Root;
                // The whole document is returned, not just Root, so the caller can read the
                // payload.
                if (root.Element("Status").Value == "ok")
                    return xml;
                else throw new BadRequestException(root.Element("Message").Value);
            }
            else throw new Exception(response.Error.Message, response.Error);
        }

        /// <summary>
        /// Method names are appended straight after it, so it has to end with a slash.
        /// </summary>
        public static string HOST = Environment.GetEnvironmentVariable("LIGHT_SERVER_HOST") ?? "https://game-api.example/";

        /// <summary>
        /// Encodes the UTF-8 bytes as Base64; e.g. "ab" becomes "YWI=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
    }
}
