// Part of the backend stand-in: the TCP channel of new-bit notices. A device opens it with the line
// { "deviceId" : "<id>" }, then pings with "ok"; the server writes one JSON notice a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Brabebex.Server
{
	sealed class NotificationHub
	{
		readonly int _port;
		readonly Dictionary<string, List<StreamWriter>> _writers = new Dictionary<string, List<StreamWriter>>();
		readonly List<TcpClient> _clients = new List<TcpClient>();
		TcpListener _listener;

		public NotificationHub(int port)
		{
			_port = port;
		}

		public void Start()
		{
			_listener = new TcpListener(IPAddress.Loopback, _port);
			_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			_listener.Start();
			var listener = _listener;
			new Thread(() => Accept(listener)) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			_listener.Stop();
			lock (_writers)
			{
				foreach (var client in _clients)
					client.Close();
				_clients.Clear();
				_writers.Clear();
			}
		}

		public bool IsConnected(string deviceId)
		{
			lock (_writers)
				return _writers.ContainsKey(deviceId);
		}

		public void Send(string deviceId, string line)
		{
			lock (_writers)
			{
				List<StreamWriter> writers;
				if (!_writers.TryGetValue(deviceId, out writers))
					return;
				foreach (var writer in writers.ToArray())
				{
					try
					{
						writer.WriteLine(line);
					}
					catch (IOException)
					{
						writers.Remove(writer);
					}
				}
			}
		}

		void Accept(TcpListener listener)
		{
			try
			{
				while (true)
				{
					var client = listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		void Serve(TcpClient client)
		{
			string deviceId = null;
			StreamWriter writer = null;
			try
			{
				var stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.UTF8);
				writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
				deviceId = (string)JObject.Parse(reader.ReadLine())["deviceId"];
				lock (_writers)
				{
					_clients.Add(client);
					List<StreamWriter> writers;
					if (!_writers.TryGetValue(deviceId, out writers))
						_writers[deviceId] = writers = new List<StreamWriter>();
					writers.Add(writer);
				}
				while (reader.ReadLine() != null)
				{
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				lock (_writers)
				{
					List<StreamWriter> writers;
					if (deviceId != null && _writers.TryGetValue(deviceId, out writers))
					{
						writers.Remove(writer);
						if (writers.Count == 0)
							_writers.Remove(deviceId);
					}
					_clients.Remove(client);
				}
				client.Close();
			}
		}
	}
}
