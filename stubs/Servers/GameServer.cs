// Stand-in for the game's servers (the update XML, the promotion pictures, the order records)
// and for any HTTP peer in tests: an HTTP listener on 127.0.0.1 at a free port. It answers a GET
// of a path it holds with that content, records every request with its query, body and posted
// form, and answers other GETs with an empty 404 and other requests with an empty 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

public sealed class GameServer : IDisposable
{
	public sealed class Request
	{
		public string method, path, query, contentType;
		public byte[] body;
		public Dictionary<string, string> form;
	}

	readonly HttpListener listener = new HttpListener();
	/// <summary>The server's root address, ending in '/'.</summary>
	public readonly string url;
	/// <summary>Content served by path, such as "/update.xml".</summary>
	public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	public readonly List<Request> received = new List<Request>();

	public GameServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		listener.BeginGetContext(Answer, null);
	}

	public void Serve(string path, string text) { files[path] = Encoding.UTF8.GetBytes(text); }

	void Answer(IAsyncResult result)
	{
		HttpListenerContext context;
		try { context = listener.EndGetContext(result); listener.BeginGetContext(Answer, null); }
		catch (Exception) { return; }
		MemoryStream body = new MemoryStream();
		context.Request.InputStream.CopyTo(body);
		Request r = new Request
		{
			method = context.Request.HttpMethod,
			path = context.Request.Url.AbsolutePath,
			query = context.Request.Url.Query.TrimStart('?'),
			contentType = context.Request.ContentType,
			body = body.ToArray(),
		};
		r.form = Encoding.UTF8.GetString(r.body).Split('&').Where(p => p.Contains('='))
			.ToDictionary(p => WebUtility.UrlDecode(p.Split('=')[0]), p => WebUtility.UrlDecode(p.Substring(p.IndexOf('=') + 1)));
		lock (received) received.Add(r);
		byte[] content;
		if (!files.TryGetValue(r.path, out content))
		{
			content = new byte[0];
			if (r.method == "GET") context.Response.StatusCode = 404;
		}
		context.Response.OutputStream.Write(content, 0, content.Length);
		context.Response.Close();
	}

	public void Dispose() { listener.Close(); }
}
