/*
 * Builds the soul list screen. It raises the game menu and notice panels to fixed depths, loads
 * the war souls from the bag and drops those whose intro matches a language string. It then sorts
 * the rest by stars, highest first, and creates one equip-mode row per soul in the grid. The
 * return button removes the list and sets the panels back to lower depths.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_SoulList : ModelBase {
    public V_SoulList Viewer = null;
    public C_SoulList Controler = null;

    // Use this for initialization
    public void init () {
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));

        setTopAndBottomShow();
    }
     
    public void Destroy() {
    }

    public void on_ReturnBtn_click(EventData e) {
        _root.MVCManagerInc.del_control("C_SoulList");

        GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth = 10;
        GameObject.Find("V_SystemNotice").GetComponent<UIPanel>().depth = 13;
        GameObject.Find("V_SystemNotice/Panel").GetComponent<UIPanel>().depth = 14;
    }

    public void setTopAndBottomShow() {
        GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth = 25;
        GameObject.Find("V_SystemNotice").GetComponent<UIPanel>().depth = 25;
        GameObject.Find("V_SystemNotice/Panel").GetComponent<UIPanel>().depth = 26;

        soulListInit();
    }

    public void soulListInit() {
       List<Goods> glist = _root.BagDataInc.getWarSoul();
       
       int glistNum = glist.Count;
        
        for (int i = 0; i < glistNum; i++) {
            Goods _Goods = glist[i];

            // After a removal the index and count step back, so the next item, now shifted into
            // slot i, is still checked.
            if (_Goods.getIntro() == _root.getLanguageByCode(LanguageCode.TYPE1022)) {
                glist.Remove(_Goods);
                i--;
                glistNum--;
            }
        }

        // Swap sort with the highest stars first: stars 2,5,3 become 5,2,3 after i = 0 and 5,3,2
        // after i = 1; equal counts are not swapped.
        for (int i = 0; i < glistNum - 1; i++) {
            int tempVal = glist[i].getStars();
            for (int j = i + 1; j < glistNum; j++) {
                tempVal = glist[i].getStars();
                int tempVal2 = glist[j].getStars();
                if (tempVal2 > tempVal) {
                    Goods tempGoods = glist[i];
                    glist[i] = glist[j];
                    glist[j] = tempGoods;
                }
            }
        }

        Transform Grid = Viewer.SoulListGrid.transform;

        for (int i = 0; i < glist.Count; i++) {
            Goods _Goods = glist[i];

            Transform PointT;
            PointT = GameObject.Instantiate(Viewer.SoulItemT) as Transform;
            PointT.name = "item" + i;
            PointT.parent = Grid;
            PointT.localPosition = Vector3.zero;
            PointT.localScale = Vector3.one;

            C_SoulItem _C_SoulItem = new C_SoulItem();
            _C_SoulItem.Build(PointT.gameObject, this.transform);
            // Each row is switched to equip mode before it is filled from its Goods.
            _C_SoulItem.Modeler.setSoulListItem();

            _C_SoulItem.Modeler.setInfo(_Goods);
        }
        
        // Lays out the rows once all of them have been added under the grid.
        Viewer.SoulListGrid.Reposition();
    
    }
}
