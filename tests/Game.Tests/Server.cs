/*
 * Serves in-memory byte arrays from Files over HTTP on a free loopback port. A background task
 * answers each request with the entry whose key is the URL path without its leading slash, or 404;
 * Dispose stops the listener, which ends that loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

// A small file server on 127.0.0.1 for the game's downloads.
public sealed class Server : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
	public readonly string Address;

	public Server()
	{
		// Port 0 lets the system pick a free port, released again before HttpListener binds it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Address);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			// GetContextAsync throws once the listener is stopped, which ends the task.
			try { c = await listener.GetContextAsync(); } catch { return; }
			byte[] body;
			if (Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out body)) c.Response.OutputStream.Write(body, 0, body.Length);
			else c.Response.StatusCode = 404;
			c.Response.Close();
		}
	}

	public void Dispose() { listener.Stop(); listener.Close(); }
}
