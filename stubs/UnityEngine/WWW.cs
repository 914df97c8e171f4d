// Stand-in for Unity 4's WWW and WWWForm (UnityEngine.dll): a real HTTP request, GET or a form-urlencoded
// POST, through the proxy that $http_proxy names. The request is made when the WWW is created, so a
// coroutine that yields it resumes on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }
		internal bool isDone { get { return true; } }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			text = "";
			try {
				text = Request(url, form == null ? null : string.Join("&", form.fields.Select(f => EscapeURL(f.Key) + "=" + EscapeURL(f.Value))));
			} catch (Exception e) {
				error = e.Message;
			}
		}

		internal static string Request(string url, string body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			request.Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy);
			request.Timeout = 10000;
			if (body != null) {
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				using (Stream stream = request.GetRequestStream())
					stream.Write(bytes, 0, bytes.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
