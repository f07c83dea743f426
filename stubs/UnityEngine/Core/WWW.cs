// Stand-in for UnityEngine.WWW (headless engine stub): a GET request with System.Net.Http on a background task.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes = new byte[0];
		string m_Text;
		readonly Task m_Task;

		public WWW(string url)
		{
			this.url = url;
			m_Task = Task.Run(() => Fetch(url));
		}

		async Task Fetch(string u)
		{
			try
			{
				using (HttpResponseMessage r = await s_Client.GetAsync(u, m_Cancel.Token))
				{
					m_Bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { m_Error = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message; }
			m_Done = true;
		}

		public string url { get; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		// Simulated frames run faster than real time, so a waiting coroutine blocks the frame (up to 5 s real
		// time per check) for the reply: headless runs then see the answer after the same number of frames.
		public override bool keepWaiting { get { if (!m_Done) m_Task.Wait(TimeSpan.FromSeconds(5)); return !m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text
		{
			get
			{
				if (!m_Done) return "";
				if (m_Text == null)
				{
					int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
				}
				return m_Text;
			}
		}

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e) { return s == null ? null : HttpUtility.UrlEncode(s, e); }

		public void Dispose() { if (!m_Done) m_Cancel.Cancel(); }
	}
}
