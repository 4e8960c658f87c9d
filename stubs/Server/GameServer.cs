// Stands in for the game's servers (game-server.example, scores.example) and the cross-promotion
// server (203.0.113.10): one small HttpListener on 127.0.0.1 that keeps everything in memory and
// answers from what was sent to it. The engine's WWW points those hosts here (Engine.ServerPort).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace Stubs
{
	/// <summary>
	/// Runs an in-memory HTTP server on a loopback port that answers the game's sign-in, score,
	/// leaderboard, rank and promotion requests from dictionaries guarded by one lock. Start binds
	/// a port picked by FreePort and retries up to five times if the bind fails. A background
	/// thread then hands each request to Answer until Stop closes the listener. Unknown paths get
	/// 404, and a thrown exception gets 500 with its message. Uids are handed out in sign-in order,
	/// each table keeps only a player's best value, and Clear wipes players and scores without
	/// stopping the listener.
	/// </summary>
	public static class GameServer
	{
		private static readonly object _lock = new object();
		private static HttpListener _listener;
		private static int _port;

		// fbid -> uid, and uid -> fbid, ids given 1, 2, 3... in first-seen order.
		private static readonly Dictionary<string, string> _uidByFbid = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> _fbidByUid = new Dictionary<string, string>();
		// tableName -> (uid -> highest value), uids kept in first-submitted order.
		private static readonly Dictionary<string, List<KeyValuePair<string, long>>> _tables = new Dictionary<string, List<KeyValuePair<string, long>>>();

		// Starts listening on a free port of 127.0.0.1; returns the port.
		public static int Start()
		{
			lock (_lock)
			{
				if (_listener != null)
					return _port;
				for (int attempt = 0; ; attempt++)
				{
					int p = FreePort();
					HttpListener listener = new HttpListener();
					listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
					try
					{
						listener.Start();
					}
					catch (HttpListenerException)
					{
						listener.Close();
						if (attempt >= 4)
							throw;
						continue;
					}
					_listener = listener;
					_port = p;
					break;
				}
				HttpListener l = _listener;
				Thread t = new Thread(() => Serve(l));
				t.IsBackground = true;
				t.Name = "GameServer";
				t.Start();
				return _port;
			}
		}

		public static void Stop()
		{
			lock (_lock)
			{
				if (_listener == null)
					return;
				_listener.Close();
				_listener = null;
				_port = 0;
			}
		}

		// Forgets all players and scores.
		public static void Clear()
		{
			lock (_lock)
			{
				_uidByFbid.Clear();
				_fbidByUid.Clear();
				_tables.Clear();
			}
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int p = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return p;
		}

		private static void Serve(HttpListener listener)
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					Answer(ctx);
				}
				catch (Exception e)
				{
					try
					{
						Write(ctx.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private static void Answer(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			System.Collections.Specialized.NameValueCollection q = ctx.Request.QueryString;
			string text;
			string type = "text/plain";
			lock (_lock)
			{
				switch (path)
				{
					case "/GSCommonBoard/userManager.php":
						text = q["action"] == "authenticate" ? "~UID~" + UidFor(q["fbid"] ?? string.Empty) : null;
						break;
					case "/CommonBoard/scoreManager.php":
						text = q["action"] == "highest" ? "~HIGHEST~" + KeepHighest(q["tableName"], q["uid"], long.Parse(q["value"])) : null;
						break;
					case "/CommonBoard/leaderboard.php":
						int showMax;
						if (!int.TryParse(q["showMax"], out showMax) || showMax < 0)
							showMax = int.MaxValue;
						text = Leaderboard(q["tableName"], showMax);
						type = "text/xml";
						break;
					case "/CommonBoard/playerRank.php":
						int rank = Rank(q["tableName"], q["uid"]);
						text = rank > 0 ? "~RANK~" + rank : "~NOSCORE~";
						break;
					case "/promoApp/gameData.php":
						text = PromoXml();
						type = "text/xml";
						break;
					case "/promoApp/promo.png":
						Write(ctx.Response, 200, "image/png", Png(4, 4, 0x20, 0x60, 0xc0));
						return;
					default:
						text = null;
						break;
				}
			}
			if (text == null)
				Write(ctx.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			else
				Write(ctx.Response, 200, type, Encoding.UTF8.GetBytes(text));
		}

		private static void Write(HttpListenerResponse response, int status, string type, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		private static string UidFor(string fbid)
		{
			string uid;
			if (!_uidByFbid.TryGetValue(fbid, out uid))
			{
				uid = (_uidByFbid.Count + 1).ToString();
				_uidByFbid[fbid] = uid;
				_fbidByUid[uid] = fbid;
			}
			return uid;
		}

		private static List<KeyValuePair<string, long>> Table(string tableName)
		{
			List<KeyValuePair<string, long>> table;
			if (!_tables.TryGetValue(tableName ?? string.Empty, out table))
			{
				table = new List<KeyValuePair<string, long>>();
				_tables[tableName ?? string.Empty] = table;
			}
			return table;
		}

		private static long KeepHighest(string tableName, string uid, long value)
		{
			List<KeyValuePair<string, long>> table = Table(tableName);
			for (int i = 0; i < table.Count; i++)
			{
				if (table[i].Key == uid)
				{
					if (value > table[i].Value)
						table[i] = new KeyValuePair<string, long>(uid, value);
					return table[i].Value;
				}
			}
			table.Add(new KeyValuePair<string, long>(uid, value));
			return value;
		}

		// Best first; equal values keep first-submitted order.
		private static List<KeyValuePair<string, long>> Ranked(string tableName)
		{
			List<KeyValuePair<string, long>> table = Table(tableName);
			List<KeyValuePair<string, long>> ranked = new List<KeyValuePair<string, long>>();
			for (int i = 0; i < table.Count; i++)
			{
				int at = ranked.Count;
				while (at > 0 && ranked[at - 1].Value < table[i].Value)
					at--;
				ranked.Insert(at, table[i]);
			}
			return ranked;
		}

		// The game never sends the player's name, so fname is the fbid the uid signed in with
		// (or the uid itself when this server never gave it out).
		private static string Leaderboard(string tableName, int showMax)
		{
			StringBuilder sb = new StringBuilder("<leaderboard>");
			List<KeyValuePair<string, long>> ranked = Ranked(tableName);
			for (int i = 0; i < ranked.Count && i < showMax; i++)
			{
				string fname;
				if (!_fbidByUid.TryGetValue(ranked[i].Key, out fname))
					fname = ranked[i].Key;
				sb.Append("<player fname=\"").Append(SecurityElement.Escape(fname))
					.Append("\" score=\"").Append(ranked[i].Value).Append("\"/>");
			}
			return sb.Append("</leaderboard>").ToString();
		}

		// 1 + the number of players with a higher value; 0 when the uid has no value in the table.
		private static int Rank(string tableName, string uid)
		{
			List<KeyValuePair<string, long>> table = Table(tableName);
			long? mine = null;
			foreach (KeyValuePair<string, long> e in table)
				if (e.Key == uid)
					mine = e.Value;
			if (mine == null)
				return 0;
			int rank = 1;
			foreach (KeyValuePair<string, long> e in table)
				if (e.Value > mine.Value)
					rank++;
			return rank;
		}

		// Read by CrossPromotionalAd.readXml: data/game0/{name, aurl, imageLarge, iurl}.
		private static string PromoXml()
		{
			string here = "http://127.0.0.1:" + _port + "/promoApp/";
			return "<data><game0>"
				+ "<name>Promo Game</name>"
				+ "<aurl>" + here + "app?store=android</aurl>"
				+ "<imageLarge>" + here + "promo.png</imageLarge>"
				+ "<iurl>" + here + "app?store=ios</iurl>"
				+ "</game0></data>";
		}

		// A w x h PNG of one colour (8-bit RGB).
		private static byte[] Png(int w, int h, byte r, byte g, byte b)
		{
			MemoryStream raw = new MemoryStream();
			for (int y = 0; y < h; y++)
			{
				raw.WriteByte(0); // filter: none
				for (int x = 0; x < w; x++)
				{
					raw.WriteByte(r);
					raw.WriteByte(g);
					raw.WriteByte(b);
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w);
			BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8; // bit depth
			ihdr[9] = 2; // colour type: RGB
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFFu;
			crc = Crc(crc, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length);
			byte[] tail = new byte[4];
			BigEndian(tail, 0, crc ^ 0xFFFFFFFFu);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint crc, byte[] data, int start, int count)
		{
			for (int i = start; i < start + count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}

		private static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}
	}
}
