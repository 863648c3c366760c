// Stand-in for UnityEngine.WWW (Unity engine): real HTTP GET/POST with System.Net.Http (file:// read from disk); a coroutine yielding it waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string m_url;
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		Texture2D m_texture;
		AssetBundle m_assetBundle;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			m_url = url;
			m_task = Run(url, postData);
		}

		async Task Run(string url, byte[] postData)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					m_bytes = await File.ReadAllBytesAsync(url.Substring("file://".Length)).ConfigureAwait(false);
					return;
				}
				HttpResponseMessage resp;
				if (postData != null)
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
					resp = await s_client.PostAsync(url, content).ConfigureAwait(false);
				}
				else resp = await s_client.GetAsync(url).ConfigureAwait(false);
				m_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return m_task.IsCompleted ? 1f : 0f; } }
		public string error { get { return m_task.IsCompleted ? m_error : null; } }
		public byte[] bytes { get { return m_task.IsCompleted ? m_bytes : new byte[0]; } }
		public string text { get { return m_task.IsCompleted ? System.Text.Encoding.UTF8.GetString(m_bytes) : ""; } }
		// Images are not decoded headless: a blank texture.
		public Texture2D texture
		{
			get
			{
				if (m_texture == null) { m_texture = new Texture2D(); m_texture.m_name = m_url; }
				return m_texture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (m_assetBundle == null && isDone && m_error == null) { m_assetBundle = new AssetBundle(); m_assetBundle.m_name = m_url; m_assetBundle.m_bytes = m_bytes; }
				return m_assetBundle;
			}
		}
	}
}
