// Stand-in for the three web sites whose Date header NetworkSTime reads as the server time (used by play/ and
// tests/): a web server on a free port of 127.0.0.1 whose every answer carries a Date header: the wall-clock
// time at which it started, plus the seconds that have passed since on the engine stand-in's clock
// (Engine.WorldSeconds: unscaled, and going on while the app is paused), so server time runs with the game.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public sealed class TimeServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly DateTime startUtc = DateTime.UtcNow;
    readonly double startWorld = Engine.WorldSeconds;

    public TimeServer()
    {
        listener.Start();
        Task.Run(Serve);
    }

    // The address that SERVER_TIME_URL names.
    public string Url => $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }   // stopped
            _ = Task.Run(() => Answer(client));
        }
    }

    // Reads the request up to its blank line, then answers 200 with the Date header and no body.
    void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream s = client.GetStream())
        {
            var request = new StringBuilder();
            var buffer = new byte[4096];
            int n;
            while (!request.ToString().Contains("\r\n\r\n") && (n = s.Read(buffer, 0, buffer.Length)) > 0)
                request.Append(Encoding.ASCII.GetString(buffer, 0, n));
            DateTime now = startUtc.AddSeconds(Engine.WorldSeconds - startWorld);
            byte[] answer = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nDate: {now:r}\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            s.Write(answer, 0, answer.Length);
        }
    }

    public void Dispose() => listener.Stop();
}
