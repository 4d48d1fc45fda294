/*
 * Simple containers for a request's outcome: a code with text, or event data with either a result
 * or an exception.
 */
using System;

namespace HttpClients
{
	public class RequestResponse
	{

		/// <summary>
		/// With no arguments, the result is ResponseCode.Error with empty text.
		/// </summary>
		public RequestResponse(ResponseCode code = ResponseCode.Error, string response = "")
		{
			Response = response;
			Code = code;
		}
		public string Response;
		public ResponseCode Code;
	}

	public class ResponseEventArgs : EventArgs
	{
		public string Result { get; private set; }
		public Exception Error { get; private set; }

		public ResponseEventArgs(string result)
		{
			Result = result;
		}

		public ResponseEventArgs(Exception ex)
		{
			Error = ex;
		}
	}
}
