/*
 * Posts its fields as a form to a URI and gives back the body of the reply, or the exception when
 * the request fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace HttpClients
{
	public class PostClient
	{
		static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(20) };

		readonly Dictionary<string, object> parameters;

		public PostClient(Dictionary<string, object> parameters)
		{
			this.parameters = parameters;
		}

		public async Task<ResponseEventArgs> DownloadStringAsync(Uri uri)
		{
			try
			{
				var form = new FormUrlEncodedContent(parameters.Select(x =>
					new KeyValuePair<string, string>(x.Key, Convert.ToString(x.Value, CultureInfo.InvariantCulture))));
				var response = await client.PostAsync(uri, form);
				response.EnsureSuccessStatusCode();
				return new ResponseEventArgs(await response.Content.ReadAsStringAsync());
			}
			catch (Exception ex)
			{
				return new ResponseEventArgs(ex);
			}
		}
	}
}
