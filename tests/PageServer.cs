namespace Tests
{
  using System;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;

  /// <summary>Serves a page on 127.0.0.1 to the tests, each answer after the given delay, until it is disposed.</summary>
  public sealed class PageServer : IDisposable
  {
    private readonly HttpListener listener = new HttpListener();

    public PageServer(string body, int delay = 0)
    {
      this.Url = "http://127.0.0.1:" + FreePort() + "/";
      this.listener.Prefixes.Add(this.Url);
      this.listener.Start();
      byte[] bytes = Encoding.UTF8.GetBytes(body);
      new Thread(() =>
      {
        try
        {
          while (true)
          {
            HttpListenerContext context = this.listener.GetContext();
            ThreadPool.QueueUserWorkItem(state =>
            {
              Thread.Sleep(delay);
              context.Response.ContentType = "text/html; charset=utf-8";
              context.Response.OutputStream.Write(bytes, 0, bytes.Length);
              context.Response.Close();
            });
          }
        }
        catch (Exception)
        {
          // the listener was closed
        }
      }) { IsBackground = true }.Start();
    }

    public string Url { get; private set; }

    public static int FreePort()
    {
      var socket = new TcpListener(IPAddress.Loopback, 0);
      socket.Start();
      int port = ((IPEndPoint)socket.LocalEndpoint).Port;
      socket.Stop();
      return port;
    }

    public void Dispose()
    {
      this.listener.Close();
    }
  }
}
