// Stand-in for the Unity engine (not Unity itself): WWW requests, made at once. Setting: when
// WWW_REDIRECT is set (e.g. http://127.0.0.1:5080), every request goes to that origin with its
// own path.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) => fields[fieldName] = value;
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();

		/// <summary>The reply's body; error is null on success.</summary>
		public string text { get; } = "";
		public string error { get; }

		public WWW(string url) : this(url, null) { }

		/// <summary>Posts the form, or gets the URL without one.</summary>
		public WWW(string url, WWWForm form)
		{
			string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			if (!string.IsNullOrEmpty(redirect))
			{
				url = redirect.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			try
			{
				HttpResponseMessage reply = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = reply.Content.ReadAsStringAsync().Result;
				error = reply.IsSuccessStatusCode ? null : (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (AggregateException failure)
			{
				error = failure.GetBaseException().Message;
			}
		}
	}
}
