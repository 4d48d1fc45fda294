/*
 * Downloads the body of a URL as text with a plain WebRequest and returns it, hiding every failure
 * behind an empty result.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.IO;

namespace HttpClients
{
    public class GetClient
    {
        public async Task<string> Send(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                using var response = await request.GetResponseAsync();
                
                using Stream dataStream = response.GetResponseStream();
                using StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();

                return responseFromServer;
            }
            catch (Exception)
            {
                // Any failure, such as a bad URL or a network error, returns an empty string, so
                // callers cannot tell it apart from an empty body.
                return "";
            }
        }
    }
}
