/*
 * Frames messages over a stream socket, ending each with a zero byte. Process first flushes queued
 * sends, then reads all available bytes, splitting at each zero and raising OnDataReceived with
 * the message minus its terminator. SendData queues a message and its terminator, capping the
 * queue at 1024 bytes; on overflow, OnTxBufferFull can supply a replacement message. When the
 * socket is found disconnected, OnSocketDisconnected may swap it through ref before sending
 * resumes.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace Fensanix.Foundation.HWInterfacing
{
	public class ZsDatagramSocket
	{
		public ZsDatagramSocket(Socket socket)
		{
			m_socket = socket;
			m_socket.SendBufferSize = Defs.TX_BUF_SIZE;

			m_rxBuf = new byte[Defs.RX_BUF_SIZE];
			m_rxBufBytes = 0;
			m_txBuffers = new List<ArraySegment<byte>>();
			m_txMsgsDropped = 0;
		}

		public delegate void DataReceivedDelegate(byte[] buf, int offset, int length);
		public event DataReceivedDelegate OnDataReceived;

		public delegate void TxBufferFull(int nrOfMsgsDropped, ref byte[] buf);
		public event TxBufferFull OnTxBufferFull;

		public delegate void SocketDisconnected(ref Socket socket);
		public event SocketDisconnected OnSocketDisconnected;

		public void Close(int msTimeout)
		{
			m_socket.Close(msTimeout);
		}

		private void FlushTxBuffers()
		{
			if (!m_socket.Connected)
			{
				if (OnSocketDisconnected != null)
				{
					OnSocketDisconnected(ref m_socket);
					if (!m_socket.Connected)
					{ return; }
				}
				else
				{ return; }
			}

			lock (m_txBuffers)
			{
				if (m_txBuffers.Count > 0)
				{
					SocketError err;

					// Send takes the whole segment list, and the len bytes sent are removed from
					// the front. With segments of 10, 1 and 5 bytes and 13 sent, the first two go
					// and the third shrinks to 3 bytes.
					int len = m_socket.Send(m_txBuffers, SocketFlags.None, out err);
					while (len > 0)
					{
						if (len >= m_txBuffers[0].Count)
						{
							len -= m_txBuffers[0].Count;
							m_txBufBytes -= m_txBuffers[0].Count;
							m_txBuffers.RemoveAt(0);
						}
						else
						{
							m_txBufBytes -= len;
							m_txBuffers[0] = new ArraySegment<byte>(m_txBuffers[0].Array, m_txBuffers[0].Offset + len, m_txBuffers[0].Count - len);
							break;
						}
					}
				}
			}
		}

		public void Process()
		{
			FlushTxBuffers();

			lock (m_rxBuf)
			{
				while (m_socket.Available > 0)
				{
					SocketError err;

					int bytesRead = m_socket.Receive(m_rxBuf, m_rxBufBytes, m_rxBuf.Length - m_rxBufBytes, SocketFlags.None, out err);

					if (bytesRead > 0)
					{
						// After each message, the remaining bytes shift to the front and scanning
						// restarts at 0. With "ab\0cd" received, "ab" is delivered and "cd" stays,
						// leaving m_rxBufBytes at 2.
						int end = m_rxBufBytes + bytesRead;
						for (int i = m_rxBufBytes; i < end; i++)
						{
							if (m_rxBuf[i] == Defs.MSG_TERMINATOR)
							{
								s_log.DebugFormat("Rxd from {0} : {1}", m_socket.RemoteEndPoint, Encoding.UTF8.GetString(m_rxBuf, 0, i));
								if (OnDataReceived != null && !m_rxDiscarding)
								{
									try
									{ OnDataReceived(m_rxBuf, 0, i); }
									catch (Exception ex)
									{ s_log.Error("", ex); }
								}

								int remLen = end - (i + 1);
								Array.Copy(m_rxBuf, i + 1, m_rxBuf, 0, remLen);
								end = remLen;
								m_rxDiscarding = false;

								i = -1;
							}
						}
						m_rxBufBytes = end;
						// A full buffer with no terminator is dropped; m_rxDiscarding then
						// suppresses delivery of the tail up to the next terminator.
						if (m_rxBufBytes >= m_rxBuf.Length)
						{
							s_log.Warn("RxBuf is full but no msg separator detected, dumping RxBuf.");
							m_rxBufBytes = 0;
							m_rxDiscarding = true;
						}
					}
				}
			}
		}

		public void SendData(byte[] buf, int offset, int length)
		{
			s_log.DebugFormat("Tx to {0} : {1}", m_socket.RemoteEndPoint, Encoding.UTF8.GetString(buf, offset, length));
			FlushTxBuffers();

			lock (m_txBuffers)
			{
				if ((m_txBufBytes + length) > Defs.TX_BUF_SIZE)
				{
					s_log.Warn("TxBuf is full, dropping msg.");
					if (OnTxBufferFull != null)
					{
						OnTxBufferFull(++m_txMsgsDropped, ref buf);
						offset = 0;
						length = buf.Length;

						// Repeated overflows reuse one slot: the second-to-last segment, the
						// previous replacement, is overwritten unless it has a nonzero offset, as
						// a partly sent segment does. The added new byte[1] is a zero terminator.
						// Without a handler, the message is dropped.
						if (m_txMsgsDropped == 1 || m_txBuffers.Count < 2
							|| m_txBuffers[m_txBuffers.Count - 2].Offset > 0)
						{
							m_txBuffers.Add(new ArraySegment<byte>(buf, offset, length));
							m_txBufBytes += length;

							m_txBuffers.Add(new ArraySegment<byte>(new byte[1]));
							m_txBufBytes += 1;
						}
						else
						{
							m_txBufBytes -= m_txBuffers[m_txBuffers.Count - 2].Count;
							m_txBuffers[m_txBuffers.Count - 2] = new ArraySegment<byte>(buf, offset, length);
							m_txBufBytes += length;
						}
					}
				}
				else
				{
					// A message that fits resets the drop count.
					m_txMsgsDropped = 0;

					m_txBuffers.Add(new ArraySegment<byte>(buf, offset, length));
					m_txBufBytes += length;

					m_txBuffers.Add(new ArraySegment<byte>(new byte[] { Defs.MSG_TERMINATOR }));
					m_txBufBytes += 1;
				}
			}
		}

		private class Defs
		{
			public const int RX_BUF_SIZE = 1024;
			public const int TX_BUF_SIZE = 1024;

			public const byte MSG_TERMINATOR = 0;
		}

		private Socket m_socket;

		private byte[] m_rxBuf;
		private int m_rxBufBytes;
		private bool m_rxDiscarding;

		private List<ArraySegment<byte>> m_txBuffers;
		private int m_txBufBytes;
		private int m_txMsgsDropped;

		private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
