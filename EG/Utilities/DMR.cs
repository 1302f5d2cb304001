using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Messages between instances of the program on this machine. A member listens on a loopback
	/// port and writes "port key" as a line of a file in the application data folder; a sender
	/// tries the members in the order they joined and stops at the first that takes the message.
	/// MessageReceived is raised on a worker thread, with the DMRMessage as sender.
	/// </summary>
	public class DMR : IDisposable
	{
		public enum eScope
		{
			EG
		}

		public event EventHandler MessageReceived;

		private static object fileLock = new object();
		private string memberFile;
		private TcpListener listener;
		private string memberLine;
		private string key;

		public DMR(string topic, eScope scope, bool joinAsMember)
		{
			memberFile = Path.Combine(EGEnvironment.ApplicationDataFolder, string.Format("dmr-{0}-{1}.members", topic, scope));
			if (joinAsMember)
			{
				key = Guid.NewGuid().ToString("N");
				listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				memberLine = ((IPEndPoint)listener.LocalEndpoint).Port + " " + key;
				Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
				lock (fileLock)
				{
					File.AppendAllText(memberFile, memberLine + Environment.NewLine);
				}
				Thread thread = new Thread(new ThreadStart(Listen));
				thread.IsBackground = true;
				thread.Name = "DMR " + topic;
				thread.Start();
			}
		}

		private void Listen()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					client.ReceiveTimeout = 5000;
					NetworkStream stream = client.GetStream();
					BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
					if (reader.ReadString() != key)
					{
						continue;
					}
					DMRMessage message = new DMRMessage(reader.ReadInt32(), reader.ReadString());
					stream.WriteByte(1);
					EventHandler handler = MessageReceived;
					if (handler != null)
					{
						handler(message, EventArgs.Empty);
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					client.Close();
				}
			}
		}

		/// <summary>
		/// False when no member took the message.
		/// </summary>
		public bool SendToFirstMember(int id, string text)
		{
			if (!File.Exists(memberFile))
			{
				return false;
			}
			foreach (string line in File.ReadAllLines(memberFile))
			{
				string[] parts = line.Split(' ');
				int port;
				if (parts.Length != 2 || !int.TryParse(parts[0], out port))
				{
					continue;
				}
				try
				{
					using (TcpClient client = new TcpClient())
					{
						client.Connect(IPAddress.Loopback, port);
						client.ReceiveTimeout = 5000;
						NetworkStream stream = client.GetStream();
						BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
						writer.Write(parts[1]);
						writer.Write(id);
						writer.Write(text == null ? string.Empty : text);
						writer.Flush();
						if (stream.ReadByte() == 1)
						{
							return true;
						}
					}
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		public void Dispose()
		{
			if (listener == null)
			{
				return;
			}
			listener.Stop();
			listener = null;
			try
			{
				lock (fileLock)
				{
					ArrayList lines = new ArrayList(File.ReadAllLines(memberFile));
					lines.Remove(memberLine);
					File.WriteAllLines(memberFile, (string[])lines.ToArray(typeof(string)));
				}
			}
			catch (IOException)
			{
			}
		}
	}
}
