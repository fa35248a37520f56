/*
 * Keeps one TCP connection to the area server. A background thread connects and reads UTF-8 lines;
 * each line is one message. The thread queues events under a lock on _EventBox, and Update drains
 * the queue on the main thread and forwards connect, disconnect and incoming lines to NetProxy.
 * _Client marks the current connection, so threads of replaced connections drop their events and
 * close does nothing for them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
/// <summary>
/// 区服Socket连接：一行一条消息，后台线程收取，在Update里交给NetProxy
/// </summary>
public class AsynchronousSocketClient : MonoBehaviour
{
	public NetProxy NetProxyInc;
	private TcpClient _Client;
	/// <summary>
	/// Shared between the reader thread and the main thread. Its lock also guards every change of
	/// _Client.
	/// </summary>
	private Queue<KeyValuePair<string, string>> _EventBox = new Queue<KeyValuePair<string, string>>();

	void Awake()
	{
		if (NetProxyInc == null)
		{
			NetProxyInc = GetComponent<NetProxy>();
		}
	}

	void Update()
	{
		KeyValuePair<string, string>[] _events;
		lock (_EventBox)
		{
			// The queue is copied and cleared inside the lock, so NetProxy handlers run outside it
			// and cannot block the reader thread.
			_events = _EventBox.ToArray();
			_EventBox.Clear();
		}
		foreach (KeyValuePair<string, string> e in _events)
		{
			if (e.Key == "connect")
			{
				NetProxyInc.on_socket_connect();
			}
			else if (e.Key == "disconnect")
			{
				NetProxyInc.on_socket_disconnent(0);
			}
			else
			{
				NetProxyInc.socket_in(e.Value);
			}
		}
	}

	public void StartSocketConnectServer()
	{
		// The previous connection is closed without a report, so reconnecting does not queue a
		// disconnect event.
		close(_Client, false);
		TcpClient _client = new TcpClient();
		_Client = _client;
		string _host = (string)NetProxyInc._root.Config["SocketHost"];
		int _port = NetProxyInc._root.Config["SocketPort"].AsInt;
		// The thread captures its own client, so it keeps working on that instance even after
		// _Client has been replaced.
		Thread _thread = new Thread(() => receive(_client, _host, _port));
		_thread.IsBackground = true;
		_thread.Start();
	}

	public void OnSocketDisConnectServer()
	{
		close(_Client, true);
	}

	public void send(string _Data)
	{
		// The field is read once, so the null check, the write and the close all use the same
		// client.
		TcpClient _client = _Client;
		if (_client == null)
		{
			return;
		}
		try
		{
			// The newline marks the end of a message, matching the line reader on the other side.
			byte[] _bytes = Encoding.UTF8.GetBytes(_Data + "\n");
			_client.GetStream().Write(_bytes, 0, _bytes.Length);
		}
		catch (Exception e)
		{
			Debug.Log("socket_send_Exception:" + e.Message);
			// A failed write closes the connection, which queues one disconnect if it is still the
			// current one.
			close(_client, true);
		}
	}

	void OnDestroy()
	{
		// No disconnect is reported when the component is destroyed.
		close(_Client, false);
	}

	//后台线程：连接并逐行收取
	private void receive(TcpClient _client, string _host, int _port)
	{
		try
		{
			_client.Connect(_host, _port);
			lock (_EventBox)
			{
				// If the connection was replaced while connecting, the thread exits without
				// reporting connect.
				if (_client != _Client)
				{
					return;
				}
				_EventBox.Enqueue(new KeyValuePair<string, string>("connect", null));
			}
			// UTF8Encoding(false) decodes without expecting a byte-order mark.
			StreamReader _reader = new StreamReader(_client.GetStream(), new UTF8Encoding(false));
			string _line;
			// ReadLine returns null when the stream ends; the loop then ends and close reports the
			// disconnect.
			while ((_line = _reader.ReadLine()) != null)
			{
				lock (_EventBox)
				{
					if (_client != _Client)
					{
						return;
					}
					_EventBox.Enqueue(new KeyValuePair<string, string>("in", _line));
				}
			}
		}
		catch (Exception e)
		{
			// Only errors on the current connection are logged; replaced connections fail without
			// a log.
			if (_client == _Client)
			{
				Debug.Log("socket_receive_Exception:" + e.Message);
			}
		}
		close(_client, true);
	}

	//关闭当前连接，_report为真时通知一次断开
	private void close(TcpClient _client, bool _report)
	{
		lock (_EventBox)
		{
			// Returning for a null or replaced client means each connection is closed, and its
			// disconnect reported, at most once.
			if (_client == null || _client != _Client)
			{
				return;
			}
			_Client = null;
			_client.Close();
			if (_report)
			{
				_EventBox.Enqueue(new KeyValuePair<string, string>("disconnect", null));
			}
		}
	}
}
