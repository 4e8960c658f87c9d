// Stands in for Unity's engine: WWW, a real HTTP GET on a background task. With Engine.ServerPort set, the
// game's hosts (game-server.example, scores.example, 203.0.113.10) are sent to http://127.0.0.1:ServerPort.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient _client = new HttpClient();
		static readonly string[] _gameHosts = { "game-server.example", "scores.example", "203.0.113.10" };

		readonly string _url;
		volatile bool _done;
		string _error;
		byte[] _bytes;
		Texture2D _texture;
		Task _task;

		public WWW(string url)
		{
			_url = url;
			if (!Engine.InternetReachable)
			{
				_error = "offline";
				_done = true;
				return;
			}
			string target = Redirect(url);
			_task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await _client.GetAsync(target))
					{
						_bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					_error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				_done = true;
			});
		}

		// the game's own hosts point at the local stand-in server when Engine.ServerPort is set
		internal static string Redirect(string url)
		{
			Uri u;
			if (Engine.ServerPort == 0 || !Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
			if (Array.IndexOf(_gameHosts, u.Host.ToLowerInvariant()) < 0) return url;
			return "http://127.0.0.1:" + Engine.ServerPort + u.PathAndQuery;
		}

		// the game's frames run faster than real time: a poll waits for the answer (the local server's is quick)
		public bool isDone { get { if (!_done) _task.Wait(10000); return _done; } }
		public string error { get { return _done ? _error : null; } }
		public string text { get { return _done && _bytes != null ? System.Text.Encoding.UTF8.GetString(_bytes) : ""; } }

		public Texture2D texture
		{
			get
			{
				if (!_done || _bytes == null || _bytes.Length == 0) return null;
				if (_texture == null)
				{
					Uri u;
					string file = Uri.TryCreate(_url, UriKind.Absolute, out u) ? Path.GetFileNameWithoutExtension(u.AbsolutePath) : Resources.LastSegment(_url);
					_texture = Texture2D.Blank(file, _bytes);
				}
				return _texture;
			}
		}
	}
}
