/*
 * Unity component that carries the game's network traffic. HTTP requests and file loads run as
 * coroutines and report back through EventCenter, while socket traffic goes through SockProxy.
 * Incoming socket messages are queued by socket_in, decoded one per frame in Update, and passed to
 * MainCore.socket_in. IsSocketConnected tracks the connection and gates every outgoing socket
 * write.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
public class NetProxy : MonoBehaviour 
{
	
	public MainCore _root;
    /// <summary>
    /// Pending raw socket messages, oldest first; created in Awake, so socket_in must not be called
    /// before Awake runs.
    /// </summary>
    private List<string> _SocketMsgBox;
    public AsynchronousSocketClient SockProxy;
    private bool IsSocketConnected;
    public NetProxy()
    {
    }

    public virtual void Awake()
    {
        _SocketMsgBox = new List<string>();
    }

    public virtual void Update()
    {
        if (_SocketMsgBox.Count > 0)
        {
            // Only one message is taken per frame, so a burst is spread over several frames.
            string data = _SocketMsgBox[0];
            _SocketMsgBox.RemoveAt(0);
            try
            {
                // Layout is two decimal digits giving the head length, then the head, then the
                // data; "03abcxyz" gives head "abc" and data "xyz". A malformed message throws, is
                // logged and is dropped.
                int lenNum = int.Parse(data.Substring(0, 2));
                string head = data.Substring(2, lenNum);
                string sData = data.Substring(2 + lenNum, data.Length - 2 - lenNum);
                _root.socket_in(head, sData);
            }
            catch (System.Exception e)
            {
                Debug.Log("socket_response_Exception:"+e.ToString());
            }
        }
    }

    public virtual void http_request(string _URL_LINK)
    {
        //显示遮盖层
        SceneConfig.instance().show_loading();

        StartCoroutine(_http_request(_URL_LINK));
    }
    private IEnumerator _http_request(string _URL_LINK)
    {
        WWW www = new WWW(_URL_LINK);
        yield return www;
        // Only the success path hides the loading overlay; an error goes to showLoginError with
        // the WWW error text.
        if (string.IsNullOrEmpty(www.error))
        {
            EventCenter.instance().send(this, "http_response", www.text);
            SceneConfig.instance().hide_loading();
        }
        else 
        {
            _root.showLoginError(www.error);
        }
    }
	
	public virtual void file_load(string _FILE_LINK)
    {
        StartCoroutine(_file_load(_FILE_LINK, "file_response"));
    }
	
	public virtual void file_load(string _FILE_LINK, string _CallName)
    {
        StartCoroutine(_file_load(_FILE_LINK, _CallName));
    }

    private IEnumerator _file_load(string _FILE_LINK, string _CallName)
    {
        // A link containing "://" is fetched with WWW; anything else is read synchronously from
        // the local file system.
        if (_FILE_LINK.Contains("://"))
        {
            WWW www = new WWW(_FILE_LINK);
            yield return www;
            EventCenter.instance().send(this, _CallName, www.text);
        }
        else
        {
            EventCenter.instance().send(this, _CallName, File.ReadAllText(_FILE_LINK));
        }
    }

    public void OnSocketDisConnectServer() 
    {
        SockProxy.OnSocketDisConnectServer();
    }

    public virtual void start_socket_connect()
    {
        SockProxy.StartSocketConnectServer();
    }

    public virtual void on_socket_connect()
    {
        // Set before sending the UserId message, because send_to_socket discards data while this
        // flag is false.
        IsSocketConnected = true;

        //发送UID（身份ID）给服务器
        send_to_socket("01C"+(string)_root.Config["UserId"]);
        _root.socket_connected();
    }

    public virtual void on_socket_disconnent(int _State)
    {
        IsSocketConnected = false;
        // Once showReLoginDisconnect has cleared IsLogined, later disconnects are not reported to
        // the root.
        if (TGameSDK.IsLogined)
        {
            _root.socket_disconnect();
        }
    }

    public virtual void socket_in(string _Data)
    {
        _SocketMsgBox.Add(_Data);
    }

    public virtual void send_to_socket(string _Data)
    {
        // Writes made while disconnected are dropped without an error and are not queued.
        if (!IsSocketConnected)
        {
            return;
        }
        SockProxy.send(_Data);

    }

    public virtual void send_to_socket_php(SimpleJSON.JSONNode _JsonData,bool showloading = true)
    {
        // The flag is passed on to show_loading; the payload is the full string built by
        // NetDataPack.area_code_data.
        SceneConfig.instance().show_loading(showloading);
        send_to_socket(_root.NetDataPackInc.area_code_data(_JsonData));
    }
}
