// Stand-in for the learning platform: serves a content folder over HTTP on 127.0.0.1. A URL path's
// non-empty segments name a file under the folder; a folder answers with its index.json; else 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Finds a free loopback port by briefly binding a TcpListener to port 0, then serves each request
/// on a callback that re-arms BeginGetContext first, so requests keep being accepted.
/// </summary>
public class Platform : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string root;

    public readonly string Url;

    public Platform(string root)
    {
        this.root = root;
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        listener.BeginGetContext(Serve, null);
    }

    void Serve(IAsyncResult result)
    {
        HttpListenerContext context;
        try
        {
            context = listener.EndGetContext(result);
        }
        catch (Exception) when (!listener.IsListening)
        {
            return;
        }
        listener.BeginGetContext(Serve, null);
        string[] segments = context.Request.RawUrl.Split('?')[0].Split('/', StringSplitOptions.RemoveEmptyEntries);
        string path = Path.Combine(new[] { root }.Concat(segments.Select(Uri.UnescapeDataString)).ToArray());
        if (Directory.Exists(path))
            path = Path.Combine(path, "index.json");
        if (File.Exists(path))
        {
            byte[] body = File.ReadAllBytes(path);
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body);
        }
        else
            context.Response.StatusCode = 404;
        context.Response.Close();
    }

    public void Dispose() => listener.Close();
}
