// Stand-in for the game's server: answers action NAME with NAME.txt, serves the other files, logs each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class Gateway {
	public static List<string> log = new List<string>();

	public static string Start(string folder) {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => { while (true) Answer(listener.GetContext(), folder, url); }) { IsBackground = true }.Start();
		return url;
	}

	static void Answer(HttpListenerContext context, string folder, string url) {
		var request = context.Request;
		string line = request.HttpMethod + " " + request.Url.PathAndQuery + " " + new StreamReader(request.InputStream).ReadToEnd();
		Console.WriteLine("Gateway: " + line);
		lock (log) log.Add(line);
		string action = request.QueryString["action"];
		string file = Path.Combine(folder, action != null ? action + ".txt" : Path.GetFileName(request.Url.AbsolutePath));
		byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
		if (action != null) body = System.Text.Encoding.UTF8.GetBytes(System.Text.Encoding.UTF8.GetString(body).Replace("{server}", url));
		context.Response.OutputStream.Write(body);
		context.Response.Close();
	}
}
