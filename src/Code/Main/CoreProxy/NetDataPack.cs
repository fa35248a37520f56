/*
 * Builds signed request payloads for the main server and the area server from values held in the
 * root's Config and from TGameSDK. Each main_server_* method fills a new JSON object and
 * serializes it. It then appends the signature from sign_main_data directly after the JSON text
 * and URL-escapes the joined string, leaving the endpoint to the caller. area_code_data and
 * area_data instead return a complete "01P"-prefixed string carrying the area server URL, which
 * NetProxy.send_to_socket_php writes to the socket. Config keys such as AccountId, SessionId and
 * UserId are read at call time, so they must already be filled when a request is built.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
/// <summary>
/// 消息处理文件
/// 不要动这个文件~
/// </summary>
public class NetDataPack
{
    /// <summary>
    /// Root whose Config supplies every identity, version and key value read in this class.
    /// </summary>
    private MainCore _root;
    public NetDataPack(MainCore _Root)
    {
        _root = _Root;
    }
    public virtual string main_server_step_1()
    {
        // Every field is stored as a JSON string, whatever its meaning.
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        
        sendJson["version"] = _root.Config["GameVersion"];
        sendJson["sdkversion"] = _root.Config["SdkVersion"];
        sendJson["partner_id"] = _root.Config["PartnerId"];
        sendJson["mac"] = TGameSDK.MACAddress;
        sendJson["idfa"] = TGameSDK.IDFA;
        sendJson["device"] = TGameSDK.Device;
        sendJson["deviceversion"] = TGameSDK.DeviceVersion;


        string _SendStrData = sendJson.ToString();
        // The signature is joined to the JSON with no separator before escaping, so the escaped
        // text covers both parts.
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public virtual string main_server_step_2()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        Hashtable tokenNode = TGameSDK.TokenNode;
        string tmpKey;
        string tmpValue;
        // Every token entry is copied as given; a key or value that is not a string makes the cast
        // throw InvalidCastException.
        foreach (DictionaryEntry de in tokenNode)
        {
            tmpKey = (string)de.Key;
            tmpValue = (string)de.Value;
            sendJson[tmpKey] = tmpValue;
        }
        // Set after the loop, so partner_id replaces any token entry with the same key.
        sendJson["partner_id"] = _root.Config["PartnerId"];
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public virtual string main_server_get_area_list()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["sessionid"] = _root.Config["SessionId"];
        sendJson["version"] = _root.Config["GameVersion"];
        
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public virtual string main_server_register_area()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["nickname"] = _root.Config["NickName"];
        sendJson["version"] = _root.Config["GameVersion"];
        sendJson["gender"] = _root.Config["Gender"];
        sendJson["sessionid"] = _root.Config["SessionId"];

        

        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public virtual string main_server_login_area()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["sessionid"] = _root.Config["SessionId"];
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["version"] = _root.Config["GameVersion"];
        sendJson["user_id"] = _root.Config["UserId"];

        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    /// <summary>
    /// Changes the caller's node in place: user_id and sessionid are added, replacing any existing
    /// values, before the whole node is serialized and passed to area_data.
    /// </summary>
    public virtual string area_code_data(SimpleJSON.JSONNode jsonData)
    {
        jsonData["user_id"] = _root.Config["UserId"];
        jsonData["sessionid"] = _root.Config["SessionId"];

        return area_data(jsonData.ToString());
    }

    public virtual string area_data(string _Data)
    {
        // Result is "01P" + AreaServerURL + "?code=" + escaped(data + signature); only the code
        // part is escaped, and the URL is inserted as it stands.
        return "01P" + (string)_root.Config["AreaServerURL"] + "?code="+ WWW.EscapeURL(_Data + this.sign_area_data(_Data));
    }
    public string main_server_notice_list()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["version"] = _root.Config["GameVersion"];
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["sdkversion"] = _root.Config["SdkVersion"];
        sendJson["partner_id"] = _root.Config["PartnerId"];

        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public string main_server_feedback_list()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["user_id"] = _root.Config["UserId"];
        // Always asks for the first page.
        sendJson["page"] = "1";
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["sessionid"] = _root.Config["SessionId"];


        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public string main_server_feedback_creat(string content,string type)
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["user_id"] = _root.Config["UserId"];
        sendJson["sessionid"] = _root.Config["SessionId"];
        sendJson["content"] = content;
        sendJson["type"] = type;
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }
    public string main_server_beatcode(string code)
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        // Only the given code is sent, with no account or session fields.
        sendJson["code"] = code;
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }
    public string main_server_deviceinfo()
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        Hashtable deviceInfoNode = TGameSDK.DeviceInfoNode;
        string tmpKey;
        string tmpValue;
        // Same pattern as main_server_step_2: device entries are copied first, then account_id,
        // sessionid and version override any entries with those keys.
        foreach (DictionaryEntry de in deviceInfoNode)
        {
            tmpKey = (string)de.Key;
            tmpValue = (string)de.Value;
            sendJson[tmpKey] = tmpValue;
        }
        sendJson["account_id"] = _root.Config["AccountId"];
        sendJson["sessionid"] = _root.Config["SessionId"];
        sendJson["version"] = _root.Config["GameVersion"];
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    public string main_order_request(int num,string productId) 
    {
        SimpleJSON.JSONClass sendJson = new SimpleJSON.JSONClass();
        sendJson["account_id"] = _root.Config["AccountId"];
        // The count goes out as its decimal string, e.g. 3 becomes "3".
        sendJson["nums"] = num.ToString();
        sendJson["sessionid"] = _root.Config["SessionId"];
        sendJson["user_id"] = _root.Config["UserId"];
        sendJson["area_id"] = _root.Config["AreaId"];
        sendJson["product_id"] = productId;
        string _SendStrData = sendJson.ToString();
        return WWW.EscapeURL(_SendStrData + this.sign_main_data(_SendStrData));
    }

    /// <summary>
    /// The hash input is RandomKey + data + RandomKey, upper-cased as a whole; with key "k" and
    /// data {"a":"b"}, MD5.create receives K{"A":"B"}K. Only the hash input is upper-cased, and the
    /// JSON that is sent keeps its case.
    /// </summary>
    private string sign_main_data(string _SendStrData)
    {
        return MD5.create(((string)_root.Config["RandomKey"] + _SendStrData + (string)_root.Config["RandomKey"]).ToUpper());
    }

    /// <summary>
    /// Computes the same value as sign_main_data, so main and area requests are signed the same
    /// way.
    /// </summary>
    private string sign_area_data(string _SendStrData)
    {
        return MD5.create(((string)_root.Config["RandomKey"] + _SendStrData + (string)_root.Config["RandomKey"]).ToUpper());
    }
}
