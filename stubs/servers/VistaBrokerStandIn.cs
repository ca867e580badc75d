// Stand-in for a VistA RPC broker (a VistA site's server) on 127.0.0.1. It speaks both framings the project's
// connections use: the one-socket "[XWB]...chr(4)" frames of VistaConnection2, and the call-back connect of
// VistaConnection ("{XWB}" + LPack(TCPconnect^ip^port^), then the broker dials back and serves that socket). It checks
// access/verify codes and the visitor security phrase, keeps each connection's signed-on user, evaluates the M
// expressions of XWB GET VARIABLE VALUE ($O, $G, $P) over its globals, and answers the other RPCs from its data file
// (data/vista/<site>.txt): the reply block whose RPC name matches and whose parameters begin the request's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StandIns
{
	public class VistaBrokerStandIn : IDisposable
	{
		public static readonly string DataDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "vista");
		private readonly TcpListener listener;
		private readonly string phrase;
		private readonly List<string[]> users = new List<string[]>();
		private readonly List<string[]> patients = new List<string[]>();
		private readonly List<KeyValuePair<string[], string>> globals = new List<KeyValuePair<string[], string>>();
		private readonly List<KeyValuePair<string[], string>> blocks = new List<KeyValuePair<string[], string>>();
		private string visitor = "";

		/// <summary>A broker for the site whose data file is data/vista/&lt;siteId&gt;.txt, on the port (0 = any free port).</summary>
		public VistaBrokerStandIn(string siteId, int port)
		{
			string[] lines = File.ReadAllLines(Path.Combine(DataDirectory, siteId + ".txt"));
			string[] block = null;
			StringBuilder reply = new StringBuilder();
			foreach (string line in lines.Concat(new[] { "[END]" }))
			{
				if (line.StartsWith("["))
				{
					if (block != null)
					{
						blocks.Add(new KeyValuePair<string[], string>(block, reply.ToString().TrimEnd('\r', '\n')));
					}
					block = line.Trim('[', ']').Split('|');
					reply.Clear();
				}
				else if (block != null)
				{
					reply.Append(line.StartsWith("\\[") ? line.Substring(1) : line).Append("\r\n");
				}
				else if (line.StartsWith("PHRASE "))
				{
					phrase = line.Substring(7);
				}
				else if (line.StartsWith("USER "))
				{
					users.Add(line.Substring(5).Split(new[] { '^' }, 3));
				}
				else if (line.StartsWith("VISITOR "))
				{
					visitor = line.Substring(8);
				}
				else if (line.StartsWith("PATIENT "))
				{
					string[] p = line.Substring(8).Split('^');
					patients.Add(p);
					addGlobal("^DPT(" + p[0] + ",0)", p[1] + "^" + p[2] + "^" + p[3] + "^^^^^^" + p[4]);
					addGlobal("^DPT(\"AICN\",\"" + p[5] + "\"," + p[0] + ")", "");
				}
				else if (line.StartsWith("GLOBAL "))
				{
					int eq = line.IndexOf(")=");
					addGlobal(line.Substring(7, eq - 6), line.Substring(eq + 2));
				}
			}
			foreach (string[] user in users)
			{
				addGlobal("^VA(200," + user[2].Split('^')[0] + ",0)", user[2].Split('^')[1]);
			}
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(accept) { IsBackground = true }.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public void Dispose()
		{
			listener.Stop();
		}

		private void addGlobal(string reference, string value)
		{
			globals.Add(new KeyValuePair<string[], string>(subscripts(reference), value));
		}

		private void accept()
		{
			while (true)
			{
				Socket socket;
				try
				{
					socket = listener.AcceptSocket();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => serve(socket)) { IsBackground = true }.Start();
			}
		}

		/// <summary>One connection: its frames, answered in turn, with the user signed on over it.</summary>
		private void serve(Socket socket)
		{
			string[] user = null;
			try
			{
				using (NetworkStream stream = new NetworkStream(socket, true))
				{
					string frame;
					while ((frame = readFrame(stream)) != null)
					{
						if (frame.StartsWith("{XWB}"))
						{
							string[] connect = frame.Substring(10).Split('^');
							write(stream, "accept");
							if (connect[0] == "TCPconnect")
							{
								Socket back = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
								back.Connect(IPAddress.Parse(connect[1]), int.Parse(connect[2]));
								new Thread(() => serve(back)) { IsBackground = true }.Start();
							}
							return;
						}
						List<string> parameters;
						string name = parse(frame, out parameters);
						string reply;
						try
						{
							reply = answer(name, parameters, ref user);
						}
						catch (ArgumentException ex)
						{
							byte[] error = Encoding.ASCII.GetBytes("\0\x0001" + (char)ex.Message.Length + ex.Message + "\x0004");
							stream.Write(error, 0, error.Length);
							continue;
						}
						write(stream, reply);
						if (name == "#BYE#")
						{
							return;
						}
					}
				}
			}
			catch (IOException)
			{
			}
		}

		private static void write(Stream stream, string reply)
		{
			byte[] bytes = Encoding.ASCII.GetBytes("\0\0" + reply + "\x0004");
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>A "[XWB]" frame up to its chr(4), or a "{XWB}" frame of LPack length; null at the end.</summary>
		private static string readFrame(Stream stream)
		{
			StringBuilder frame = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				frame.Append((char)b);
				if (frame.Length == 10 && frame[0] == '{')
				{
					int length = int.Parse(frame.ToString(5, 5));
					for (int i = 0; i < length; i++)
					{
						frame.Append((char)stream.ReadByte());
					}
					return frame.ToString();
				}
				if (b == 4 && frame[0] == '[')
				{
					return frame.ToString();
				}
			}
			return null;
		}

		/// <summary>The RPC or command name of a "[XWB]" frame and its parameters.</summary>
		private static string parse(string frame, out List<string> parameters)
		{
			int width = frame[7] - '0';
			int pos = 10;
			if (frame[6] == '1')
			{
				pos += 1 + frame[pos];
			}
			string name = frame.Substring(pos + 1, frame[pos]);
			pos += 1 + frame[pos] + 1;
			parameters = new List<string>();
			while (frame[pos] != '4' && frame[pos] != '\x0004')
			{
				int length = int.Parse(frame.Substring(pos + 1, width));
				parameters.Add(frame.Substring(pos + 1 + width, length));
				pos += 1 + width + length + 1;
			}
			return name;
		}

		private string answer(string name, List<string> p, ref string[] user)
		{
			switch (name)
			{
				case "TCPConnect":
					return "accept";
				case "#BYE#":
					return "BYE";
				case "XWB GET BROKER INFO":
					return "4";
				case "XWB IM HERE":
					return "1";
				case "XUS SIGNON SETUP":
					if (p.Count < 1)
					{
						// The server name, volume, UCI and device lines are fixed in this stub,
						// while a real broker reports its own.
						return "stand-in\r\nROU\r\nVAH\r\n/dev/null\r\n5\r\n0";
					}
					bool accepted = decrypt(p[0].Substring(4)).Split('^')[0] == phrase;
					if (accepted)
					{
						user = new[] { "", "", visitor };
					}
					return "stand-in\r\nROU\r\nVAH\r\n/dev/null\r\n5\r\n" + (accepted ? "1" : "0");
				case "XUS AV CODE":
					string[] codes = decrypt(p[0]).Split(';');
					user = users.Find(u => u[0] == codes[0] && u[1] == codes[1]);
					return user == null ? "0\r\n0\r\n0\r\nNot a valid ACCESS CODE/VERIFY CODE pair.\r\n0\r\n0"
						: user[2].Split('^')[0] + "\r\n0\r\n0\r\n\r\n0\r\n0";
				case "XUS CVC":
					string[] change = decrypt(p[0]).Split('^');
					if (user == null || user[1] != change[0])
					{
						return "1\r\nThe old verify code is not correct.";
					}
					// Only confirmation, length and difference from the old code are checked in
					// this stub; VistA also applies its own composition rules to a new verify
					// code.
					if (change[1] != change[2] || change[1] == change[0] || change[1].Length < 8)
					{
						return "2\r\nThe new verify code must be 8 characters or more, confirmed, and not the old one.";
					}
					user[1] = change[1];
					return "0";
				case "XWB CREATE CONTEXT":
					string context = decrypt(p[0]);
					// Any signed-on user gets OR CPRS GUI CHART and no other context in this stub;
					// real VistA grants a context only when it is among the user's assigned
					// options.
					return user == null ? "The context '" + context + "' needs a signed-on user."
						: context == "OR CPRS GUI CHART" ? "1" : "The context '" + context + "' is not assigned to the user.";
				case "ORWU USERINFO":
					return user == null ? "" : user[2];
				case "XWB GET VARIABLE VALUE":
					// Only the $O, $G and $P forms are understood in this stub, whereas the real
					// RPC evaluates any M expression.
					return evaluate(p[0]);
				case "ORWPT LIST ALL":
					// Names are matched by prefix and every match is returned. The real ORWPT LIST
					// ALL and ORWU NEWPERS instead list a page of names from the given start
					// onward in $ORDER sequence.
					return string.Join("\r\n", patients.Where(x => x[1].StartsWith(p[0], StringComparison.OrdinalIgnoreCase))
						.OrderBy(x => x[1]).Select(x => x[0] + "^" + x[1]));
				case "ORWPT SELECT":
					string[] pt = patients.Find(x => x[0] == p[0]);
					return pt == null ? "-1" : pt[1] + "^" + pt[2] + "^" + pt[3] + "^" + pt[4] + "^^^^^^^^^^" + pt[5];
				case "ORWU NEWPERS":
					return string.Join("\r\n", users.Select(u => u[2].Split('^')).Where(u => u[1].StartsWith(p[0], StringComparison.OrdinalIgnoreCase))
						.OrderBy(u => u[1]).Select(u => u[0] + "^" + u[1]));
			}
			KeyValuePair<string[], string> found = blocks.Where(b => b.Key[0] == name && p.Count >= b.Key.Length - 1
					&& b.Key.Skip(1).Zip(p, (given, sent) => sent.StartsWith(given)).All(match => match))
				.OrderByDescending(b => b.Key.Length).FirstOrDefault();
			if (found.Key == null)
			{
				if (!blocks.Any(b => b.Key[0] == name))
				{
					throw new ArgumentException("Remote Procedure '" + name + "' doesn't exist on the server.");
				}
				return "";
			}
			return found.Value;
		}

		/// <summary>The inverse of the sign-on cipher of AbstractVistaMessage.encrypt.</summary>
		private static string decrypt(string s)
		{
			int pad = s[0] - 31;
			return new string(s.Substring(1, s.Length - 2).Select(c => c < ' ' || c > '~' ? c : (char)(' ' + (c - ' ' + 95 - pad) % 95)).ToArray());
		}

		/// <summary>$O(ref), $G(ref) or $P(expr,"^",n) over the globals.</summary>
		private string evaluate(string expression)
		{
			Match piece = Regex.Match(expression, "^\\$P\\((.*),\"\\^\",(\\d+)\\)$");
			if (piece.Success)
			{
				string[] pieces = evaluate(piece.Groups[1].Value).Split('^');
				int n = int.Parse(piece.Groups[2].Value);
				return n <= pieces.Length ? pieces[n - 1] : "";
			}
			string[] reference = subscripts(expression.Substring(3, expression.Length - 4));
			if (expression.StartsWith("$G("))
			{
				return globals.Where(g => g.Key.SequenceEqual(reference)).Select(g => g.Value).FirstOrDefault() ?? "";
			}
			int level = reference.Length - 1;
			return globals.Where(g => g.Key.Length > level && g.Key.Take(level).SequenceEqual(reference.Take(level)))
				.Select(g => g.Key[level]).Where(s => collate(s, reference[level]) > 0).OrderBy(s => s, Comparer<string>.Create(collate))
				.FirstOrDefault() ?? "";
		}

		/// <summary>The name and subscripts of ^NAME(sub,...), with quoted subscripts unquoted.</summary>
		private static string[] subscripts(string reference)
		{
			int open = reference.IndexOf('(');
			List<string> result = new List<string> { reference.Substring(0, open) };
			foreach (Match sub in Regex.Matches(reference.Substring(open + 1, reference.Length - open - 2), "\"((?:[^\"]|\"\")*)\"|([^,]+)"))
			{
				result.Add(sub.Groups[1].Success ? sub.Groups[1].Value.Replace("\"\"", "\"") : sub.Groups[2].Value);
			}
			return result.ToArray();
		}

		/// <summary>M collation: "" first, then numbers in numeric order, then strings.</summary>
		private static int collate(string a, string b)
		{
			decimal x, y;
			// Any string that decimal.TryParse accepts, such as "01" or " 1", counts as a number
			// in this stub. M collates only canonical numbers numerically and sorts the rest as
			// strings.
			bool na = decimal.TryParse(a, out x), nb = decimal.TryParse(b, out y);
			if (a == "" || b == "")
			{
				return (a == "" ? 0 : 1) - (b == "" ? 0 : 1);
			}
			if (na && nb)
			{
				return x.CompareTo(y);
			}
			return na != nb ? (na ? -1 : 1) : string.CompareOrdinal(a, b);
		}
	}
}
