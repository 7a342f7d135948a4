// Stand-in for the cross-promotion server: a small HTTP server on 127.0.0.1 that the game reaches
// through its proxy setting (http_proxy=http://127.0.0.1:PORT). games/cross.php answers with
// cross.json of its folder; games/cross/<id>.jpg and <id>-half.jpg with a blank placeholder image.
// Usage: PromoServer [port]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using StbImageWriteSharp;

public static class PromoServer {
	public static void Main (string[] args) {
		int port = ((IPEndPoint)Start(args.Length > 0 ? int.Parse(args[0]) : 8085, AppContext.BaseDirectory).LocalEndpoint).Port;
		Console.WriteLine("Promo server on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static TcpListener Start (int port, string folder) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() => {
			while(true) {
				using(TcpClient client = listener.AcceptTcpClient()) {
					try {
						Answer(client.GetStream(), folder);
					}
					catch(IOException e) {
						Console.WriteLine("Promo server: " + e.Message);
					}
				}
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer (NetworkStream stream, string folder) {
		StreamReader reader = new StreamReader(stream);
		string request = reader.ReadLine();
		while(!string.IsNullOrEmpty(reader.ReadLine())) { }
		Console.WriteLine("Promo server: " + request);
		string path = new Uri(new Uri("http://promo.example"), request.Split(' ')[1]).AbsolutePath;
		Match image = Regex.Match(path, @"^/games/cross/[^/]+?(-half)?\.jpg$");
		string status = "200 OK", type = "image/jpeg";
		byte[] body = new byte[0];
		if(path == "/games/cross.php") {
			body = File.ReadAllBytes(Path.Combine(folder, "cross.json"));
			type = "application/json";
		}
		else if(image.Success) {
			int scale = image.Groups[1].Success ? 2 : 1;
			MemoryStream jpg = new MemoryStream();
			new ImageWriter().WriteJpg(new byte[1024 / scale * 640 / scale * 3], 1024 / scale, 640 / scale, ColorComponents.RedGreenBlue, jpg, 90);
			body = jpg.ToArray();
		}
		else {
			status = "404 Not Found";
		}
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}
}
