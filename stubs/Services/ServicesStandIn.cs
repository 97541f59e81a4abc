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
		static TcpListener listener;
		static IWebProxy oldWebProxy;
		static IWebProxy oldHttpProxy;
		#endregion

		#region Methods (Public)
		/// <summary>
		/// Starts the server on a free port (once) and points WebRequest.DefaultWebProxy and
		/// HttpClient.DefaultProxy at it.
		/// </summary>
		public static void Start()
		{
			if (listener != null)
				return;

			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			WebProxy proxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint) listener.LocalEndpoint).Port);
			proxy.BypassProxyOnLocal = false;
			oldWebProxy = WebRequest.DefaultWebProxy;
			oldHttpProxy = System.Net.Http.HttpClient.DefaultProxy;
			WebRequest.DefaultWebProxy = proxy;
			System.Net.Http.HttpClient.DefaultProxy = proxy;

			Thread thread = new Thread(Accept);
			thread.IsBackground = true;
			thread.Start(listener);
		}

		/// <summary>Stops the server and gives the proxies back their earlier values.</summary>
		public static void Stop()
		{
			if (listener == null)
				return;
			listener.Stop();
			listener = null;
			WebRequest.DefaultWebProxy = oldWebProxy;
			System.Net.Http.HttpClient.DefaultProxy = oldHttpProxy;
		}
		#endregion

		#region Methods (Private)
		// The game's calls are synchronous, so one request at a time is answered, on this thread.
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
				catch (Exception)
				{
					return;
				}
				Handle(client);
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
					// Through a proxy every request names its whole URL: GET http://host/path?query HTTP/1.1. The game only GETs.
					Uri url = new Uri(ReadHead(stream).Split(' ')[1]);
					Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (string pair in url.Query.TrimStart('?').Split('&'))
					{
						if (pair.Length == 0)
							continue;
						int equals = pair.IndexOf('=');
						string key = equals < 0 ? pair : pair.Substring(0, equals);
						string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
						values[Unescape(key)] = Unescape(value);
					}

					string caller = ((IPEndPoint) client.Client.RemoteEndPoint).Address.ToString();
					string type;
					string answer = Answer(url.Host, url.AbsolutePath, values, caller, out type);
					byte[] data = Encoding.UTF8.GetBytes(answer ?? "Not Found");
					byte[] head = Encoding.ASCII.GetBytes((answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: "
						+ type + "; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(data, 0, data.Length);
				}
				catch (Exception)
				{
					// A broken or half-sent request just closes its connection.
				}
			}
		}

		// Reads the request's head to its blank line, so that closing the connection afterwards does not reset it.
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

		static string Unescape(string text)
		{
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}
		#endregion
	}
}
