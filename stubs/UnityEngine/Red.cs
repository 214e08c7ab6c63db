// Stand-in for the game engine: WWW and WWWForm over real HTTP (GET, POST form), run on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { campos.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW
	{
		/// <summary>
		/// Requests give up after 30 seconds in this stub; Unity's WWW has no timeout.
		/// </summary>
		static HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		Task tarea;
		byte[] datos = new byte[0];
		string fallo;

		public WWW(string url) { tarea = Task.Run(() => Pedir(url, null)); }
		public WWW(string url, WWWForm form) { tarea = Task.Run(() => Pedir(url, form)); }

		async Task Pedir(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await cliente.GetAsync(url) : await cliente.PostAsync(url, new FormUrlEncodedContent(form.campos));
				datos = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) fallo = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { fallo = e.InnerException != null ? e.InnerException.Message : e.Message; }
		}
		internal void Esperar() { try { tarea.Wait(TimeSpan.FromSeconds(35)); } catch (AggregateException) { } }

		public bool isDone { get { return tarea.IsCompleted; } }
		public string error { get { return isDone ? fallo : null; } }
		public byte[] bytes { get { return isDone ? datos : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(datos) : ""; } }
		public Texture2D texture
		{
			get { Texture2D t = new Texture2D(2, 2); if (isDone) t.LoadImage(datos); return t; }
		}
	}
}
