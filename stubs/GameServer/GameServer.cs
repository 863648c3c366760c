// Stand-in for the game's PHP server and patch CDN, on 127.0.0.1: an HTTP listener answering PhpManager's
// requests (POST /packet: a FishingReq* packet as JSON; POST /simple: an SReq* request) from one stored user,
// and serving the patch files (GET /patch/<version>/android/<file>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		public const string PATCH_VERSION = "1";

		readonly HttpListener m_listener = new HttpListener();
		readonly object m_lock = new object();
		readonly string m_dataDir;
		PacketHandlers m_packets;
		SimpleHandlers m_simple;
		Thread m_thread;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
		public StoredUser User { get; private set; }
		public ServerSettings Settings { get; private set; }		// Data/server.json: maintenance, notices, level-up rewards
		public GameTables Tables { get; private set; }
		public PatchStore Patch { get; private set; }

		GameServer(int port, string dataDir)
		{
			Port = port;
			m_dataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "Data");
		}

		/// Starts a server on 127.0.0.1:port (0: a free port) with the shipped data; Stop() ends it.
		public static GameServer Start(int port)
		{
			return Start(port, null);
		}

		public static GameServer Start(int port, string dataDir)
		{
			if (port == 0) port = FreePort();
			GameServer server = new GameServer(port, dataDir);
			server.Load();
			server.m_listener.Prefixes.Add(server.Url);
			server.m_listener.Start();
			server.m_thread = new Thread(server.Loop) { IsBackground = true, Name = "GameServer" };
			server.m_thread.Start();
			return server;
		}

		/// The port given by GAME_SERVER_PORT, else the one of GAME_SERVER_URL, else 8980.
		public static int PortFromSettings()
		{
			int port;
			string p = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(p) && int.TryParse(p, out port)) return port;
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			Uri uri;
			if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri)) return uri.Port;
			return 8980;
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		void Load()
		{
			string dataJson = Path.Combine(m_dataDir, "patch", "data.json");
			string fontJson = Path.Combine(m_dataDir, "patch", "font.json");
			Tables = GameTables.Load(dataJson);
			Patch = new PatchStore(PATCH_VERSION, Tables.Text, File.Exists(fontJson) ? File.ReadAllText(fontJson) : null);
			Settings = ServerSettings.Load(Path.Combine(m_dataDir, "server.json"));
			ResetUser();
			m_packets = new PacketHandlers(this);
			m_simple = new SimpleHandlers(this);
		}

		/// The stored user back to the shipped seed (Data/user.json).
		public void ResetUser()
		{
			User = StoredUser.Load(Path.Combine(m_dataDir, "user.json"));
		}

		public void Stop()
		{
			try { m_listener.Stop(); m_listener.Close(); } catch (Exception) { }
		}

		void Loop()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_listener.GetContext(); }
				catch (Exception) { break; }
				try { Serve(ctx); }
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + ctx.Request.Url + ": " + e);
					try { Answer(ctx, 500, Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
				}
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath.Trim('/');
			string[] parts = path.Split('/');

			if (ctx.Request.HttpMethod == "POST" && (path == "packet" || path == "simple"))
			{
				string body;
				using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
				JSONObject answer;
				lock (m_lock) answer = path == "packet" ? AnswerPacket(body) : AnswerSimple(body);
				if (answer == null) { Answer(ctx, 400, Encoding.UTF8.GetBytes("bad request")); return; }
				Answer(ctx, 200, Encoding.UTF8.GetBytes(answer.ToString()));
				return;
			}

			if (ctx.Request.HttpMethod == "GET" && parts.Length == 4 && parts[0] == "patch")
			{
				byte[] file = Patch.Get(parts[1], parts[2], parts[3]);
				if (file != null) { Answer(ctx, 200, file); return; }
			}

			Answer(ctx, 404, Encoding.UTF8.GetBytes("not found"));
		}

		static void Answer(HttpListenerContext ctx, int status, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}

		JSONObject AnswerPacket(string body)
		{
			JSONObject req = new JSONObject(body);
			if (req.type != JSONObject.Type.OBJECT || !req.IsExists("pk") || !req.IsExists("data")) return null;
			BProtocolBase res = m_packets.Handle(req["pk"].safeInt, req["data"]);
			if (res == null) return null;
			JSONObject data = JSONObject.obj;
			res.Write(data);
			JSONObject answer = JSONObject.obj;
			answer.SetField("pk", (int)res.PacketID());
			answer.SetField("user_uid", User.user_uid);
			answer.SetField("data", data);
			m_packets.WriteExtra(answer);
			return answer;
		}

		JSONObject AnswerSimple(string body)
		{
			JSONObject req = new JSONObject(body);
			if (req.type != JSONObject.Type.OBJECT || !req.IsExists("name")) return null;
			JSONObject data = m_simple.Handle(req["name"].safeStr, req.IsExists("data") ? req["data"] : JSONObject.obj);
			JSONObject answer = JSONObject.obj;
			answer.SetField("success", data != null);
			answer.SetField("data", data ?? JSONObject.obj);
			return answer;
		}
	}

	/// What the server's operators set (Data/server.json, beside user.json), read at start.
	public class ServerSettings
	{
		public bool maintenance;									// the server is under maintenance: the hub session answers 201
		public List<string> notices = new List<string>();			// notices the login answer carries ("notice")
		public List<LevelUpReward> levelup_rewards = new List<LevelUpReward>();

		public static ServerSettings Load(string path)
		{
			return System.Text.Json.JsonSerializer.Deserialize<ServerSettings>(File.ReadAllText(path), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
		}
	}

	/// The reward of reaching a level, as the answer's "reward_levelup_data" carries it.
	public class LevelUpReward
	{
		public int level;
		public string text_title = "", text_desc = "";
		public List<RewardItem> item_list = new List<RewardItem>();
	}

	public class RewardItem
	{
		public string id = "";
		public int count;
	}
}
