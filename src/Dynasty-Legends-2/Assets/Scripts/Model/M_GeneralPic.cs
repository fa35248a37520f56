/*
 * Model that shows a general's portrait. setHeroPic looks up the icon for the general's star_id in
 * sg_star and loads "DialogHead/" plus that icon into the view texture under the "GeneralPic"
 * group. Destroy releases that group.
 */
using UnityEngine;
using SimpleJSON;

public class M_GeneralPic : ModelBase {
    public V_GeneralPic Viewer = null;
    public C_GeneralPic Controler = null;

    public void init()
    { 
    }


    public void setHeroPic(JSONNode _generalData) {
        SceneConfig config = SceneConfig.instance();

        int starid = _generalData["star_id"].AsInt;
        string icon = string.Empty;
        string sql95 = "SELECT * FROM sg_star WHERE id =" + starid;
        JSONNode _heroInfo;
        SQLiteQuery query95 = new SQLiteQuery(_root.ConnDBInc.DB, sql95);
        while (query95.Step())
        {
            _heroInfo = query95.GetOneData();
            // If several rows match, the last row's icon is used.
            icon = _heroInfo["icon"];
        }
        query95.Release();
        Viewer.HeroPic.mainTexture = config.LoadTexture("DialogHead/"+icon, "GeneralPic");
        Viewer.HeroPic.MakePixelPerfect();
    }


    public void Destroy() {
        SceneConfig.instance().ReleaseTexture("GeneralPic");
    }
}
