// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that the game's hosts reach through the http_proxy setting.
// It answers the client as not licensed (mail replies begin with "1", a recharge report answers "updated").
// The data folder given to Start holds the server's own data:
//   messages.txt     one notice text per line: "<messageId>=<text>" (UTF-8; lines without '=' are skipped)
//   mail/<imei>.txt  that IMEI's mailbox, one mail per line: "<flag>#<content>#gold|diamond#<amount>" (flag is the mail's number)
//   files/           files served for any other path whose last segment names one of them (the resource zip)
// As the proxy it answers 502, as a proxy does for a host it cannot reach, for a host name without a dot (no
// server's name, e.g. "http" from a URL that repeats its scheme).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		public int Port;
		public string ProxyUrl;
		public string DataFolder;
		public Dictionary<string, string> Messages = new Dictionary<string, string>();
		public Dictionary<string, List<string>> Mail = new Dictionary<string, List<string>>();
		public Dictionary<string, string> Names = new Dictionary<string, string>();
		public Dictionary<string, int> GoldWeapons = new Dictionary<string, int>();
		public List<string> Reports = new List<string>();
		public string LatestNotice = string.Empty;
		// importantWeapon.php: the two callers send the same request; false answers "1000", true answers "num:N".
		public bool AnswerWeaponCount;
		TcpListener listener;

		public static Server Start(string dataFolder, int port = 0)
		{
			Server server = new Server();
			server.DataFolder = dataFolder;
			server.Load();
			server.listener = new TcpListener(IPAddress.Loopback, port);
			server.listener.Start();
			server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
			server.ProxyUrl = "http://127.0.0.1:" + server.Port + "/";
			Thread thread = new Thread(server.AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
			return server;
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Load()
		{
			string messages = Path.Combine(DataFolder, "messages.txt");
			if (File.Exists(messages)) {
				foreach (string line in File.ReadAllLines(messages, Encoding.UTF8)) {
					int eq = line.IndexOf('=');
					if (eq > 0)
						Messages[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
				}
			}
			string mail = Path.Combine(DataFolder, "mail");
			if (Directory.Exists(mail)) {
				foreach (string file in Directory.GetFiles(mail, "*.txt")) {
					List<string> box = new List<string>();
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
						if (line.Trim() != "")
							box.Add(line.Trim());
					Mail[Path.GetFileNameWithoutExtension(file)] = box;
				}
			}
		}

		void AcceptLoop()
		{
			while (true) {
				TcpClient client;
				try {
					client = listener.AcceptTcpClient();
				} catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
			}
		}

		void Serve(TcpClient client)
		{
			try {
				using (client) {
					NetworkStream stream = client.GetStream();
					stream.ReadTimeout = 10000;
					string target = ReadHead(stream).Split(' ')[1];
					// The target is absolute ("http://host/path?query") when the server is the proxy, else "/path?query".
					int scheme = target.IndexOf("://");
					bool reachable = true;
					if (scheme >= 0) {
						int slash = target.IndexOf('/', scheme + 3);
						string host = slash < 0 ? target.Substring(scheme + 3) : target.Substring(scheme + 3, slash - scheme - 3);
						reachable = host.IndexOf('.') >= 0;
						target = slash < 0 ? "/" : target.Substring(slash);
					}
					int q = target.IndexOf('?');
					string path = q < 0 ? target : target.Substring(0, q);
					string query = q < 0 ? "" : target.Substring(q + 1);
					string file = path.Substring(path.LastIndexOf('/') + 1);
					byte[] reply = null;
					if (reachable)
						lock (this) {
							reply = Answer(file, query, Fields(query));
						}
					string head = (!reachable ? "HTTP/1.1 502 Bad Gateway" : reply == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n"
						+ "Content-Type: " + (file.EndsWith(".php") ? "text/plain; charset=utf-8" : "application/octet-stream") + "\r\n"
						+ "Content-Length: " + (reply == null ? 0 : reply.Length) + "\r\n"
						+ "Connection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					if (reply != null)
						stream.Write(reply, 0, reply.Length);
				}
			} catch (Exception) {
			}
		}

		static string ReadHead(NetworkStream stream)
		{
			List<byte> head = new List<byte>();
			while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n') {
				int b = stream.ReadByte();
				if (b < 0 || head.Count > 65536)
					throw new IOException("bad request");
				head.Add((byte)b);
			}
			return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
		}

		static Dictionary<string, string> Fields(string text)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string pair in text.Split('&')) {
				if (pair == "")
					continue;
				int eq = pair.IndexOf('=');
				string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				fields[name] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return fields;
		}

		static string Get(Dictionary<string, string> fields, string name)
		{
			string value;
			return fields.TryGetValue(name, out value) ? value : "";
		}

		byte[] Answer(string file, string query, Dictionary<string, string> f)
		{
			switch (file) {
			case "getAnnouncement.php":
				return Text(Announcement(f));
			case "receiveImei.php":
				return Text(Mailbox(f));
			case "rename.php":
				return Text(Rename(f));
			case "importantWeapon.php":
				return Text(Weapon(f, query));
			case "recharge.php":
				Reports.Add(file + "?" + query);
				return Text("updated");
			case "getServerDate.php":
				return Text(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}
			string served = Path.Combine(DataFolder, "files", file);
			if (file != "" && File.Exists(served))
				return File.ReadAllBytes(served);
			return null;
		}

		static byte[] Text(string text)
		{
			return Encoding.UTF8.GetBytes(text);
		}

		// flag=user|system makes message messageId the latest notice; any other request reads the latest.
		string Announcement(Dictionary<string, string> f)
		{
			string flag = Get(f, "flag");
			if (flag != "user" && flag != "system")
				return LatestNotice;
			string text;
			if (!Messages.TryGetValue(Get(f, "messageId"), out text))
				return "wrong";
			LatestNotice = flag + "&" + text;
			return "success";
		}

		string Mailbox(Dictionary<string, string> f)
		{
			List<string> box;
			if (!Mail.TryGetValue(Get(f, "imei"), out box))
				box = new List<string>();
			if (f.ContainsKey("mailNum")) {
				int i = box.FindIndex(delegate(string mail) { return mail.Split('#')[0] == f["mailNum"]; });
				if (i < 0)
					return "delete_wrong";
				box.RemoveAt(i);
				return "delete_success";
			}
			return box.Count == 0 ? "1noMail" : "1Mail" + string.Join("/", box);
		}

		string Rename(Dictionary<string, string> f)
		{
			string imei = Get(f, "imei");
			string name = Get(f, "name");
			if (name.Trim() == "")
				return "rename_wrong";
			foreach (KeyValuePair<string, string> taken in Names)
				if (taken.Value == name && taken.Key != imei)
					return "rename_wrong";
			Names[imei] = name;
			return "rename_success";
		}

		string Weapon(Dictionary<string, string> f, string query)
		{
			string imei = Get(f, "imei");
			if (imei == "" || Get(f, "weaponTypeId") == "")
				return "save_wrong";
			Reports.Add("importantWeapon.php?" + query);
			int count;
			GoldWeapons.TryGetValue(imei, out count);
			GoldWeapons[imei] = count + 1;
			return AnswerWeaponCount ? "num:" + (count + 1) : "1000";
		}
	}
}
