// Stand-in for the game's server: answers login.php, contrasena.php and puntaje.php from the users
// of users.txt (nickname;password;email;stars;players), kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public sealed class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<string[]> users;

	/// <summary>Listens on http://127.0.0.1:port/, a free port when port is 0.</summary>
	public GameServer(string usersFile, int port = 0)
	{
		users = File.ReadAllLines(usersFile).Where(l => l.Contains(';')).Select(l => l.Split(';')).ToList();
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public string Url { get; }

	public static void Main(string[] args)
	{
		using var server = new GameServer(Path.Combine(AppContext.BaseDirectory, "users.txt"), args.Length > 0 ? int.Parse(args[0]) : 5080);
		Console.WriteLine("Game server stand-in on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (HttpListenerException)
			{
				return;
			}
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string answer;
			lock (users)
			{
				answer = Answer(context.Request.Url.Segments.Last(), form);
			}
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.ContentType = "text/plain; charset=utf-8";
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer(string page, NameValueCollection form)
	{
		switch (page)
		{
			case "login.php":
				string[] user = users.FirstOrDefault(u => u[0] == form["nickname"] && u[1] == form["password"]);
				return user == null ? "El usuario y/o contraseña es incorrecto" : "Bienvenido-" + user[3] + "-" + user[4];
			case "contrasena.php":
				user = users.FirstOrDefault(u => u[2] == form["correo"]);
				if (user == null)
				{
					return "La dirección de correo no se encuentra";
				}
				Console.WriteLine("Mail to " + user[2] + ": " + user[0] + ", your password is " + user[1]);
				return "El correo fue enviado";
			case "puntaje.php":
				user = users.FirstOrDefault(u => u[0] == form["nickname"]);
				if (user == null || !int.TryParse(form["puntaje"], out int stars))
				{
					return "error";
				}
				user[3] = (int.Parse(user[3]) + stars).ToString();
				return "enviado-" + user[3];
			default:
				return null;
		}
	}

	public void Dispose() => listener.Close();
}
