/*
 * Stands in for an environment on another host. Commands from local clients are serialized as XML
 * and sent over a non-blocking TCP ZsDatagramSocket, and each message received is parsed and
 * forwarded to every attached client. Process must be called repeatedly, since it is what flushes
 * sends, reconnects and reads. The host and port come from the URI given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;

using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;

namespace Fensanix.Foundation.HWInterfacing
{
	public class EnvironmentProxy : IEnvironment
	{
		public EnvironmentProxy(string connStr)
		{
			m_clients = new List<Client>();
			m_uri = new Uri(connStr);

			Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			sock.Blocking = false;
			m_zsDatagramSocket = new ZsDatagramSocket(sock);
			m_zsDatagramSocket.OnDataReceived += new ZsDatagramSocket.DataReceivedDelegate(m_zsDatagramSocket_OnDataReceived);
			m_zsDatagramSocket.OnSocketDisconnected += new ZsDatagramSocket.SocketDisconnected(m_zsDatagramSocket_OnSocketDisconnected);
			m_zsDatagramSocket.OnTxBufferFull += new ZsDatagramSocket.TxBufferFull(m_zsDatagramSocket_OnTxBufferFull);

			m_xmlDataParser = new XmlDataParser();
		}

		private void m_zsDatagramSocket_OnDataReceived(byte[] buf, int offset, int length)
		{
			IDataBlock data = m_xmlDataParser.BufferToData(buf, offset, length);
			lock (m_clients)
			{
				for (int i = 0; i < m_clients.Count; i++)
				{ m_clients[i].SendData(data); }
			}
		}

		/// <summary>
		/// Called when the socket is not connected; it starts a non-blocking connect, where
		/// WouldBlock or AlreadyInProgress just mean the connect is pending.
		/// InvalidOperationException replaces the socket through ref with a fresh one for the next
		/// attempt. Returns at once after Terminate.
		/// </summary>
		private void m_zsDatagramSocket_OnSocketDisconnected(ref Socket socket)
		{
			if (m_zsDatagramSocket == null)
			{ return; }

			try
			{ socket.Connect(m_uri.Host, m_uri.Port); }
			catch (SocketException ex)
			{
				if (!(ex.SocketErrorCode == SocketError.WouldBlock
					|| ex.SocketErrorCode == SocketError.AlreadyInProgress))
				{ throw; }
			}
			catch (InvalidOperationException)
			{
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.Blocking = false;
			}
		}

		/// <summary>
		/// Leaves buf as it is, so ZsDatagramSocket queues the original message in its overflow
		/// slot.
		/// </summary>
		private void m_zsDatagramSocket_OnTxBufferFull(int nrOfMsgsDropped, ref byte[] buf)
		{
		}

		public void AddClient(Client client)
		{
			lock (m_clients)
			{
				if (!m_clients.Contains(client))
				{
					m_clients.Add(client);
					client.Environment = this;
				}
			}
		}

		public void RemoveClient(Client client)
		{
			lock (m_clients)
			{
				if (m_clients.Remove(client))
				{ client.Environment = null; }
			}
		}

		public void Process()
		{
			m_zsDatagramSocket.Process();
		}

		public void ProcessCommand(Client client, IDataBlock data)
		{
			byte[] buf = m_xmlDataParser.DataToBuffer(data);
			m_zsDatagramSocket.SendData(buf, 0, buf.Length);
		}

		/// <summary>
		/// Closes the socket with a 500 ms linger, then closes the clients without removing them
		/// from the list.
		/// </summary>
		public void Terminate(bool forced)
		{
			m_zsDatagramSocket.Close(500);
			m_zsDatagramSocket = null;

			lock (m_clients)
			{
				for (int i = 0; i < m_clients.Count; i++)
				{ m_clients[i].Close(); }
			}
		}

		private List<Client> m_clients;
		private Uri m_uri;
		private ZsDatagramSocket m_zsDatagramSocket;
		private XmlDataParser m_xmlDataParser;

		private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
