// Base of the stand-ins for outside HTTP servers: an HttpListener on 127.0.0.1 at a given port (0 = any free port),
// started and stopped in-process, handing each request to the stand-in on a pool thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
	public abstract class StandInServer : IDisposable
	{
		protected HttpListener listener = new HttpListener();
		protected int port;

		protected StandInServer(int port)
		{
			this.port = port == 0 ? freePort() : port;
			listener.Prefixes.Add("http://127.0.0.1:" + this.port + "/");
			listener.Start();
			new Thread(accept) { IsBackground = true }.Start();
		}

		public static int freePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int free = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return free;
		}

		public int Port
		{
			get { return port; }
		}

		public string BaseUrl
		{
			get { return "http://127.0.0.1:" + port + "/"; }
		}

		private void accept()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { serve(context); });
			}
		}

		private void serve(HttpListenerContext context)
		{
			try
			{
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				handle(context, body);
			}
			catch (Exception ex)
			{
				reply(context, 500, "text/plain", ex.ToString());
			}
		}

		/// <summary>Answers one request whose body was read.</summary>
		protected abstract void handle(HttpListenerContext context, string body);

		protected static void reply(HttpListenerContext context, int status, string contentType, string text)
		{
			reply(context, status, contentType, Encoding.UTF8.GetBytes(text));
		}

		protected static void reply(HttpListenerContext context, int status, string contentType, byte[] bytes)
		{
			try
			{
				context.Response.StatusCode = status;
				context.Response.ContentType = contentType;
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
			}
		}

		public virtual void Dispose()
		{
			listener.Close();
		}
	}
}
