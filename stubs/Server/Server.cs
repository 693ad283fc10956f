// Stand-in of the web servers the scripts download from (the studio's "other games" list and icons,
// the headset vendor's catalogue); not their software. It serves the files of a folder on 127.0.0.1
// by their path, and answers the catalogue's requests on a folder path:
//   ?action=version          a version computed from the folder's files (changes when they change)
//   ?action=file&arg=list    the names of the *.thumb files in the folder, comma separated
//   ?action=file&arg=NAME    the file NAME of the folder, or "none" when there is no such file
// Start: dotnet run --project stubs/Server -- FOLDER [PORT]   (port 8765 is WWW.redirectTo's default)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace StandInServer
{
	public sealed class Server : IDisposable
	{
		readonly string root;
		readonly HttpListener listener = new HttpListener();
		public string Url { get; private set; }

		// Port 0 takes a free port.
		public Server(string folder, int port = 0)
		{
			root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Answer(c));
			}
		}

		void Answer(HttpListenerContext c)
		{
			try
			{
				string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(c.Request.Url.AbsolutePath).TrimStart('/')));
				byte[] body = (path + Path.DirectorySeparatorChar).StartsWith(root) ? Body(path, c.Request.QueryString["action"], c.Request.QueryString["arg"]) : null;
				c.Response.StatusCode = body == null ? 404 : 200;
				body = body ?? Encoding.UTF8.GetBytes("Not Found");
				c.Response.OutputStream.Write(body, 0, body.Length);
				Console.WriteLine(c.Response.StatusCode + " " + c.Request.Url.PathAndQuery);
			}
			catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
			finally { c.Response.Close(); }
		}

		static byte[] Body(string path, string action, string arg)
		{
			if (action == null) return File.Exists(path) ? File.ReadAllBytes(path) : null;
			if (!Directory.Exists(path)) return null;
			FileInfo[] files = new DirectoryInfo(path).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).ToArray();
			string text;
			if (action == "version")
				text = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(string.Join("|", files.Select(f => f.Name + ":" + f.Length + ":" + f.LastWriteTimeUtc.Ticks))))).Substring(0, 12);
			else if (action == "file" && arg == "list")
				text = string.Join(",", files.Where(f => f.Extension == ".thumb").Select(f => Path.GetFileNameWithoutExtension(f.Name)));
			else if (action == "file" && arg != null)
			{
				FileInfo f = files.FirstOrDefault(x => x.Name == arg);
				if (f != null) return File.ReadAllBytes(f.FullName);
				text = "none";
			}
			else return null;
			return Encoding.UTF8.GetBytes(text);
		}

		public void Dispose() { listener.Close(); }

		public static void Main(string[] args)
		{
			if (args.Length < 1 || !Directory.Exists(args[0])) { Console.Error.WriteLine("usage: Server FOLDER [PORT]"); Environment.Exit(2); }
			using (Server s = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 8765))
			{
				Console.WriteLine("Serving " + s.root + " at " + s.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
