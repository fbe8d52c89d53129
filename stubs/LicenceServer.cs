// Stand-in for the licence (serial-key activation) server, which can't be had: a small HTTP server on
// 127.0.0.1 that reads the posted form, logs it and answers every key with a refusal. It never
// activates. The host points the game's activation address at it as the process's HTTP proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public static class LicenceServer
{
	public const string Refusal = "Key not recognised: activation refused";

	/// <summary>Starts the server on a port the system gives and returns its address.</summary>
	public static string Start()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() => { while(true) Answer(listener.AcceptTcpClient()); }) { IsBackground = true }.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
	}

	static void Answer(TcpClient client)
	{
		using(client)
		using(NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			int length = 0;
			for(string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
				if(line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					length = int.Parse(line.Substring(15).Trim());
			char[] body = new char[length];
			for(int read = 0; read < length; )
				read += reader.Read(body, read, length - read);
			Debug.Log("Licence server: " + requestLine + " " + Uri.UnescapeDataString(new string(body)) + " -> refused");
			byte[] answer = Encoding.UTF8.GetBytes(Refusal);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(answer, 0, answer.Length);
		}
	}
}
