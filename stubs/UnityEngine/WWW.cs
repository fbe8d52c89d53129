// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm. A request is a real HTTP POST of the
// form's data, done at once, so that `yield return www` goes on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		List<string> _fields = new List<string>();

		public void AddField(string fieldName, string value) { _fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value)); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", _fields)); } }
	}

	public sealed class WWW
	{
		public string text = string.Empty;
		public string error;
		public bool isDone = true;

		public WWW(string url, byte[] postData)
		{
			try
			{
				using(HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					HttpResponseMessage response = client.PostAsync(url, content).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if(!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch(Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}
}
