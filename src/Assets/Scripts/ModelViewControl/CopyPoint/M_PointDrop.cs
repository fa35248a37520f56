/*
 * Shows one goods item's details and the copies it drops from, then opens a chosen copy's point
 * view. set_drop_ids stores the goods and copy data, fills the header and builds one list entry
 * per copy row read from the local SQLite tables. point_click saves the clicked index and sends a
 * "17-11" request. When the reply arrives, Php_17_11 reads copyData at that same saved index, so
 * copyData must be set before either method runs. init registers the close button and the reply
 * handler, and Destroy removes the handler.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_PointDrop : ModelBase
{
    public V_PointDrop Viewer;
    public C_PointDrop Controler;

    Goods drop_point_good;
    JSONArray copyData;
    /// <summary>
    /// Index into copyData saved by point_click, so that Php_17_11 can pick the same copy entry
    /// when the reply arrives later.
    /// </summary>
    int pointClickIndex;

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        EventCenter.instance().asyn_add(this, "Php_17_11");
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_17_11");
        SceneConfig.instance().ReleaseTexture("PointDrop");
    }

    public void set_drop_ids(Goods _good, JSONArray _copyData)
    {
        drop_point_good = _good;
        copyData = _copyData;
        setInfo();
        setList(drop_point_good.getDropIds());
    }

    public void point_click(int _index)
    {
        pointClickIndex = _index;

        JSONNode _g = new JSONClass();
        _g["code"] = "17-11";
        _g["data"] = new JSONClass();
        _g["data"]["copy_id"] = copyData[pointClickIndex]["copy_id"].Value;
        _root.NetProxyInc.send_to_socket_php(_g, true);
    }

    public void Php_17_11(EventData e)
    {
        JSONNode _c = (e.Data as JSONNode)["content"];

        int _mulpTimeCount = _c["multifightremainseconds"].AsInt;
        int _mulpCount = _c["multifights"].AsInt;

        // Adds the DuplicateNode control before fetching the C_CopyPoint model. The model then
        // gets the remaining multi-fight seconds and count, the point list and the clicked copy's
        // data.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
        M_CopyPoint M_CopyPointInc = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
        M_CopyPointInc.setMulpTimeCount(_mulpTimeCount, _mulpCount);

        M_CopyPointInc.setPointInfo(_c["pointlist"] as JSONArray);
        M_CopyPointInc.setCopyInfo(copyData[pointClickIndex]);
    }

    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_PointDrop");
    }

    void setInfo()
    {
        int _start = drop_point_good.getStars();

        Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(drop_point_good.getColor()) + drop_point_good.getName();
        Viewer.Icon.spriteName = drop_point_good.getSmallIcon();
        Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(drop_point_good.getColor());
        Viewer.Des.text = drop_point_good.getIntro();
        Viewer.Stars.text = _start.ToString();

        bool _haveSuitEffect = drop_point_good.getSuit_id() > 0;
        Viewer.SuitEffect.SetActive(_haveSuitEffect);
    }

    void setList(string _ids)
    {
        // Null or empty ids switch on the no-drop tip, but execution continues with an empty id
        // list from sanitizeIds.
        if (_ids == string.Empty || _ids == null)
        {
            Viewer.NoDropTipObj.SetActive(true);
            Viewer.HasDropTipObj.SetActive(false);
        }

        // Only parts that parse as integers reach the SQL text; for example " 12, x,7" becomes
        // "12,7".
        string _safeIds = sanitizeIds(_ids);

        string _sql = "SELECT * FROM sg_copy WHERE id IN(SELECT copy_id FROM sg_point WHERE id in(" + _safeIds + ")) ORDER BY id DESC";
        SQLiteQuery _q = new SQLiteQuery(_root.ConnDBInc.DB, _sql);
        JSONArray _jArr = _q.GetAllData();
        _q.Release();

        // Both queries are ordered by copy id descending, and the loop reads _j2Arr at the same
        // index as _jArr to pair each copy with a point name.
        _sql = "SELECT name FROM sg_point WHERE id in(" + _safeIds + ") GROUP BY copy_id ORDER BY copy_id DESC";
        _q = new SQLiteQuery(_root.ConnDBInc.DB, _sql);
        JSONArray _j2Arr = _q.GetAllData();
        _q.Release();

        int _labNum = _jArr.Count;

        Transform _itemTrans;
        Transform _parent = Viewer.ScrollView.transform;

        for (int _n = 0; _n < _labNum; _n++)
        {
            _itemTrans = Instantiate(Viewer.DropItem) as Transform;
            _itemTrans.parent = _parent;
            _itemTrans.localScale = Vector3.one;

            // Items zigzag: even n sits at x=60, odd n at x=-60, and each one is 220 lower. For
            // example, n=3 gives (-60, -660).
            int _y = (_n % 2 == 0 ? 1 : -1) * 60;
            _itemTrans.localPosition = new Vector3(_y, -_n * 220, 0);

            // Index of this copy in copyData, or -1 if it is absent; it is passed to the item
            // together with its list position.
            int _open = check_open(_jArr[_n]["id"].Value);

            C_PointDropItem PointDropItemInc = new C_PointDropItem();
            PointDropItemInc.Build(_itemTrans.gameObject, transform);
            PointDropItemInc.Modeler.setInfo(_jArr[_n], _j2Arr[_n]["name"].Value, _open, _n);
        }

        // Called once, after every item has been parented and placed.
        Viewer.ScrollView.ResetPosition();
    }

    string sanitizeIds(string _ids)
    {
        if (string.IsNullOrEmpty(_ids))
        {
            return string.Empty;
        }

        List<string> _list = new List<string>();
        foreach (string _part in _ids.Split(','))
        {
            int _id;
            if (int.TryParse(_part.Trim(), out _id))
            {
                _list.Add(_id.ToString());
            }
        }
        return string.Join(",", _list.ToArray());
    }

    int check_open(string _copyId)
    {
        // Linear scan comparing copy_id strings; if ids repeat, the first match wins.
        for (int _n = copyData.Count, _i = 0; _i < _n; _i++)
        {
            if (copyData[_i]["copy_id"].Value == _copyId)
            {
                return _i;
            }
        }
        return -1;
    }
}
