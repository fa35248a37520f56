/*
 * Runs the picker where the player chooses heroes or goods for C_Refine. setInfo receives a grid
 * of lists indexed by the caller's tab and by this chooser's tab. It builds one selectable row per
 * entry and pre-checks the given indices. onSelectChange takes the index and value of a changed
 * row and keeps selectIndexList within a limit of five or one. Confirm sends the sorted indices to
 * C_Refine and removes this control. Switching tabs clears the selection and tells C_Refine the
 * new tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_RefineChoose : ModelBase
{
    public V_RefineChoose Viewer;
    public C_RefineChoose Controler;

    /// <summary>
    /// This chooser's tab: 0 lists heroes and any other tab lists goods. It also indexes the four
    /// chooseTips, so it ranges from 0 to 3.
    /// </summary>
    private int currentTab;
    /// <summary>
    /// Indexed [tabIndex, currentTab]; element 0 of each entry is a List&lt;Hero&gt; or a
    /// List&lt;Goods&gt;.
    /// </summary>
    private ArrayList[,] dataList;
    /// <summary>
    /// The caller's tab passed to setInfo; 0 allows five selections and any other value allows one.
    /// </summary>
    private int tabIndex;
    /// <summary>
    /// Row indices currently selected; they double as indices into controlList and the data list.
    /// </summary>
    private List<int> selectIndexList;

    /// <summary>
    /// Row controllers in display order, so a row's index is its position here.
    /// </summary>
    private ArrayList controlList;
    private string[] chooseTips;

    public void init()
    {
        currentTab = 0;
        controlList = new ArrayList();
        selectIndexList = new List<int>();

        chooseTips = new string[]
        {
            _root.getLanguageByCode(10446),
            _root.getLanguageByCode(10447),
            _root.getLanguageByCode(10448),
            _root.getLanguageByCode(10449),
        };

        for (int i=0;i<Viewer.TabBtns.Length;i++)
        {
            // Each button carries its tab index in EventData, which on_TabBtn_click reads back.
            Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
        }

        Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));

    }

    public void Destroy()
    {

    }

    private void clearList()
    {
        for (int i = 0, max = controlList.Count; i < max; i++)
        {
            ControlBase control = controlList[i] as ControlBase;
            // Each row controller is destroyed before the list is emptied, so a rebuilt page
            // starts with no rows.
            control.Destroy();
        }
        controlList.Clear();
    }

    public void setInfo(ArrayList[,] _dataList,int _currentTab,int selectCurrentTab,List<int> selectList)
    {
        tabIndex = _currentTab;
        dataList = _dataList;
        // isinit true applies the tab without sending confirmSelectTab back to C_Refine.
        setTab(selectCurrentTab,true);
        // selectList only decides which rows start checked; it is not copied into selectIndexList.
        StartCoroutine(initItemList(selectList));
    }

    private IEnumerator initItemList(List<int> selectList)
    {
        clearList();

        Transform parentMc = Viewer.Grid.transform;

        // Hero rows use a cell height of 158 and goods rows 166, set before Reposition lays them
        // out.
        if (currentTab == 0)
        {
            List<Hero> herolist = this.dataList[tabIndex, currentTab][0] as List<Hero>;
            int len = herolist.Count;
            for (int i = 0; i < len; i++)
            {
                Transform tempMc = Instantiate(Viewer.HeroItem) as Transform;
                tempMc.parent = parentMc;
                tempMc.localPosition = Vector3.zero;
                tempMc.localScale = Vector3.one;

                C_HeroSelectItem heroControl = new C_HeroSelectItem();
                heroControl.Build(tempMc.gameObject, transform);
                // The loop index i is the row index given to the row and matched against
                // selectList.
                heroControl.Modeler.setInfo(herolist[i], i, 1);

                if (selectList.Contains(i))
                {
                    heroControl.Modeler.setValue(true);
                }

                controlList.Add(heroControl);
            }
            Viewer.Grid.cellHeight = 158;

        }
        else
        {
            List<Goods> goodlist = this.dataList[tabIndex, currentTab][0] as List<Goods>;
            int len = goodlist.Count;
            for (int i = 0; i < len; i++)
            {
                Transform tempMc = Instantiate(Viewer.GoodItem) as Transform;
                tempMc.parent = parentMc;
                tempMc.localPosition = Vector3.zero;
                tempMc.localScale = Vector3.one;

                C_GoodSelectItem goodControl = new C_GoodSelectItem();
                goodControl.Build(tempMc.gameObject, transform);
                goodControl.Modeler.setInfo(goodlist[i], i, 1);

                if (selectList.Contains(i))
                {
                    goodControl.Modeler.setValue(true);
                }

                controlList.Add(goodControl);
            }
            Viewer.Grid.cellHeight = 166;
        }

        Viewer.Grid.Reposition();

        // Waiting to the end of the frame lets ResetPosition see the rows laid out by Reposition.
        yield return new WaitForEndOfFrame();

        Viewer.ScrollView.ResetPosition();
    }

    public void onSelectChange(JSONNode info)
    {
        int index = info["index"].AsInt;
        bool value = info["value"].AsBool;

        // Example: with tabIndex 0 and five rows selected, a sixth check is refused. With any
        // other tabIndex and row 3 selected, checking row 5 unchecks row 3 and stores 5 in its
        // place.
        int selectMaxNum = tabIndex == 0 ? 5 : 1;

        if (value)
        {
            if (this.selectIndexList.Count >= selectMaxNum)
            {
                int cinrrentSelectIndex;
                if (tabIndex == 0)
                {
                    // The clicked row itself is unchecked, so the existing five stay selected.
                    cinrrentSelectIndex = index;
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10450));
                }
                else
                {
                    // Single-selection mode swaps the old choice out for the new one; the count
                    // stays at 1, so the counter text is left as it is.
                    cinrrentSelectIndex = this.selectIndexList[0];
                    this.selectIndexList[0] = index;
                }

                if (currentTab == 0)
                {
                    C_HeroSelectItem control = controlList[cinrrentSelectIndex] as C_HeroSelectItem;
                    control.Modeler.setValue(false);
                }
                else
                {
                    C_GoodSelectItem control = controlList[cinrrentSelectIndex] as C_GoodSelectItem;
                    control.Modeler.setValue(false);
                }
            }
            else
            {
                this.selectIndexList.Add(index);
                Viewer.SelectNums.text = this.selectIndexList.Count + "/" + selectMaxNum;
            }
        }
        else
        {
            // Removing an index that is not in the list does nothing.
            this.selectIndexList.Remove(index);
            Viewer.SelectNums.text = this.selectIndexList.Count + "/" + selectMaxNum;
        }
    }

    public void on_ConfirmBtn_click(EventData e)
    {
        // Indices go out in ascending order, whatever the click order.
        selectIndexList.Sort();
        _root.MVCManagerInc.send("C_Refine", "confirmSelect", selectIndexList);
        _root.MVCManagerInc.del_control("C_RefineChoose");
    }

    public void on_BackBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_RefineChoose");
    }

    public void on_TabBtn_click(EventData e)
    {
        int selectTab = (int)e.Data;
        // Clicking the current tab does nothing; a new tab drops the selection, notifies C_Refine
        // and rebuilds the rows unchecked.
        if (selectTab != currentTab)
        {
            this.selectIndexList.Clear();
            setTab(selectTab);
            StartCoroutine(initItemList(this.selectIndexList));
        }
    }

    private void setTab(int selectTab,bool isinit = false)
    {
        // Swaps sprite name and label colour between the old and new tab so the highlight moves.
        // Going from tab 0 to tab 2, tab 0 takes tab 2's look and tab 2 takes tab 0's. When both
        // tabs are the same, nothing changes.
        Color textColor = Viewer.TabLabels[currentTab].color;
        string spriteName = Viewer.TabSprites[currentTab].spriteName;

        Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
        Viewer.TabLabels[currentTab].color = Viewer.TabLabels[selectTab].color;

        currentTab = selectTab;

        Viewer.TabSprites[currentTab].spriteName = spriteName;
        Viewer.TabLabels[currentTab].color = textColor;

        Viewer.SelectTips.text = chooseTips[currentTab];
        Viewer.SelectNums.text = this.selectIndexList.Count + "/" + (tabIndex == 0 ? 5 : 1);

        if (!isinit)
        {
            _root.MVCManagerInc.send("C_Refine", "confirmSelectTab", currentTab);
        }
    }
}
