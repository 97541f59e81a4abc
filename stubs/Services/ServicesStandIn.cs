// Stand-in for the game's account server (api.php), its ad server (Sync/Sandbox.asmx XMLAdapi and Adapi),
// the IP look-ups (icanhazip.com, ifconfig.me, ip2details) and Google's reverse geocoding: a small HTTP/1.1
// server on 127.0.0.1 that the process's default web proxy points at, so the code's own URLs reach it
// unchanged. Accounts live in memory only.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Services
{
	public static partial class ServicesStandIn
	{
		#region Members (Private)
		static readonly object gate = new object();
		static TcpListener listener;
		static int port;
		static IWebProxy oldWebProxy;
		static IWebProxy oldHttpProxy;
		#endregion

		#region Methods (Public)
		/// <summary>
		/// Starts the server on a free port (once) and points WebRequest.DefaultWebProxy and
		/// HttpClient.DefaultProxy at it. Returns the port.
		/// </summary>
		public static int Start()
		{
			lock (gate)
			{
				if (listener != null)
					return port;

				listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				port = ((IPEndPoint) listener.LocalEndpoint).Port;

				WebProxy proxy = new WebProxy("http://127.0.0.1:" + port);
				proxy.BypassProxyOnLocal = false;
				oldWebProxy = WebRequest.DefaultWebProxy;
				oldHttpProxy = System.Net.Http.HttpClient.DefaultProxy;
				WebRequest.DefaultWebProxy = proxy;
				System.Net.Http.HttpClient.DefaultProxy = proxy;

				Thread thread = new Thread(Accept);
				thread.IsBackground = true;
				thread.Start(listener);
				return port;
			}
		}

		/// <summary>Stops the server and gives the proxies back their earlier values.</summary>
		public static void Stop()
		{
			lock (gate)
			{
				if (listener == null)
					return;
				listener.Stop();
				listener = null;
				WebRequest.DefaultWebProxy = oldWebProxy;
				System.Net.Http.HttpClient.DefaultProxy = oldHttpProxy;
			}
		}
		#endregion

		#region Methods (Private)
		static void Accept(object state)
		{
			TcpListener server = (TcpListener) state;
			while (true)
			{
				TcpClient client;
				try
				{
					client = server.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(client));
			}
		}

		static void Handle(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 5000;
					NetworkStream stream = client.GetStream();
					string[] head = ReadHead(stream).Split("\r\n");
					string[] line = head[0].Split(' ');
					string host = string.Empty;
					int length = 0;
					bool expectContinue = false;
					for (int i = 1; i < head.Length; i++)
					{
						int colon = head[i].IndexOf(':');
						if (colon < 0)
							continue;
						string name = head[i].Substring(0, colon).Trim().ToLowerInvariant();
						string value = head[i].Substring(colon + 1).Trim();
						if (name == "host")
							host = value;
						else if (name == "content-length")
							length = int.Parse(value);
						else if (name == "expect")
							expectContinue = value.ToLowerInvariant() == "100-continue";
					}

					// Proxy-style absolute target (http://host/path?query) or a plain path with a Host header.
					string target = line[1];
					int scheme = target.IndexOf("://");
					if (scheme >= 0)
					{
						int slash = target.IndexOf('/', scheme + 3);
						host = slash < 0 ? target.Substring(scheme + 3) : target.Substring(scheme + 3, slash - scheme - 3);
						target = slash < 0 ? "/" : target.Substring(slash);
					}
					host = host.Split(':')[0].ToLowerInvariant();
					int mark = target.IndexOf('?');
					string path = mark < 0 ? target : target.Substring(0, mark);
					Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					ReadForm(mark < 0 ? string.Empty : target.Substring(mark + 1), values);

					if (length > 0)
					{
						if (expectContinue)
							Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
						byte[] body = new byte[length];
						int read = 0;
						while (read < length)
						{
							int n = stream.Read(body, read, length - read);
							if (n <= 0)
								break;
							read += n;
						}
						ReadForm(Encoding.UTF8.GetString(body, 0, read), values);
					}

					string caller = ((IPEndPoint) client.Client.RemoteEndPoint).Address.ToString();
					string type;
					string answer = Answer(host, path, values, caller, out type);
					byte[] data = Encoding.UTF8.GetBytes(answer ?? "Not Found");
					Write(stream, (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: " + type
						+ "; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(data, 0, data.Length);
				}
				catch (Exception)
				{
					// A broken or half-sent request just closes its connection.
				}
			}
		}

		static string ReadHead(NetworkStream stream)
		{
			StringBuilder head = new StringBuilder();
			while (head.Length < 4 || head.ToString(head.Length - 4, 4) != "\r\n\r\n")
			{
				int b = stream.ReadByte();
				if (b < 0)
					break;
				head.Append((char) b);
			}
			return head.ToString();
		}

		static void ReadForm(string text, Dictionary<string, string> values)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string key = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
				values[Unescape(key)] = Unescape(value);
			}
		}

		static string Unescape(string text)
		{
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}

		static void Write(NetworkStream stream, string text)
		{
			byte[] data = Encoding.ASCII.GetBytes(text);
			stream.Write(data, 0, data.Length);
		}
		#endregion
	}
}
