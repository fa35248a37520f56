/*
 * Shows a hero's detail panel and routes its buttons by markTag, the mode passed to SetInfo. Modes
 * 1 and 2 tie the panel to the C_Squad and C_Generals screens; 3 shows only confirm; 4 reads bond
 * heroes from the M_ViewOtherSquad given to setViewOthers; 5 offers replace and put-down for a
 * bond slot. SetInfo fills labels from the hero service's JSON, then calls setBtns, which stores
 * the position that initHeroEvolutionPanel needs afterwards. The lock button sends request 18-16,
 * and Php_18_16 handles the reply by redrawing in the same mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_HeroInfo : ModelBase
{
    public V_HeroInfo Viewer;
    public C_HeroInfo Controler;
    private string backId;
    private int position;
    private int markTag;               // 标志显示面板
    private int m_heroType;
    private static Dictionary<string, int> jt;
    /// <summary>
    /// Evolution rows cloned by initHeroEvolutionPanel; they are destroyed and the list cleared
    /// before each rebuild.
    /// </summary>
    private List<GameObject> heroEvoluList = new List<GameObject>();
    private Hero heroInfo;
    /// <summary>
    /// Set through setViewOthers; it must be set before SetInfo or closing in mode 4.
    /// </summary>
    private M_ViewOtherSquad ViewOtherSquad;
    
    private string parentControlName;

    public void init()
    {
        // Registers for the Php_18_16 event; the method of that name below handles the lock reply.
        EventCenter.instance().asyn_add(this, "Php_18_16");

        // Close and confirm share one handler, so both return to the screen chosen by markTag.
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));

        Viewer.ReplaceBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Replace")));
        Viewer.AwakeBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Awake")));
        Viewer.ForwardBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Forward")));
        Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Strength")));
        Viewer.ChangeSkillBtn.onClick.Add(new EventDelegate(this, "on_changeSkill_click", new EventData(this)));
        Viewer.UnlockBtn.onClick.Add(new EventDelegate(this, "on_lock_click", new EventData(this)));
        
    }

    void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "Replace":
                // In mode 2, Replace opens the squad screen from its config entry, but only when
                // that system check passes. In other modes it opens the hero picker, hides C_Squad
                // and removes this panel.
                if (markTag == 2)
                {
                    if (SceneConfig.instance().checkSystemOpen(SystemType.Squads, true))
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
                }
                else
                {
                    _root.MVCManagerInc.add_control("C_ChangeHero", new C_ChangeHero());
                    _root.MVCManagerInc.hide_control("C_Squad");
                    _root.MVCManagerInc.del_control("C_HeroInfo");
                }
                break;
            case "Awake":
                SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
                break;
            case "Forward":
                // A hero under 4 stars gets a tip instead of the advance screen, unless its
                // position is 0.
                if (heroInfo.getStars() < 4 && heroInfo.getPosition() != 0)
                {
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10628));
                    return;
                }
                C_GeneralsAdvanced ca = new C_GeneralsAdvanced();
                _root.MVCManagerInc.add_control("C_GeneralsAdvanced", ca);
                // The advance screen gets a fresh copy of the hero by back id and the same
                // markTag. The screen that markTag names is then hidden.
                ca.Modeler.initView(_root.heroService.loadDataByBackId(backId), markTag);
                if (markTag == 1)
                {
                    _root.MVCManagerInc.hide_control("C_Squad");
                }
                else if (markTag == 2)
                {
                    _root.MVCManagerInc.hide_control("C_Generals");
                }
                _root.MVCManagerInc.hide_control("C_PeopleInfo");
                _root.MVCManagerInc.del_control("C_HeroInfo");
                break;
            case "Strength":
                C_HeroStrength chs = new C_HeroStrength();
                _root.MVCManagerInc.add_control("C_HeroStrength", chs);
                chs.Modeler.setInfo(_root.heroService.loadDataByBackId(backId), markTag);
                if (markTag == 1)
                {
                    _root.MVCManagerInc.hide_control("C_Squad");
                }
                else if (markTag == 2)
                {
                    _root.MVCManagerInc.hide_control("C_Generals");
                }
                // Forward hides C_PeopleInfo, but this branch adds it. checkNextNode is posted
                // after this panel is removed.
                _root.MVCManagerInc.add_control("C_PeopleInfo", null);
                _root.MVCManagerInc.del_control("C_HeroInfo");
                EventCenter.instance().asyn_send(this, "checkNextNode", null);
                break;
            // Putdown and ReplaceHuoban are wired only by setBtns in mode 5.
            case "Putdown":
                (_root.MVCManagerInc.get_model("C_Squad") as M_Squad).jibanPutdown(backId);
                _root.MVCManagerInc.del_control("C_HeroInfo");
                break;
            case "ReplaceHuoban":
                (_root.MVCManagerInc.get_model("C_Squad") as M_Squad).jibanAdd(heroInfo.getPosition());
                _root.MVCManagerInc.hide_control("C_Squad");
                _root.MVCManagerInc.del_control("C_HeroInfo");
                break;
        }

    }


    /// <summary>
    /// Asks the server to flip the lock: action 1 when getLockon is 0, otherwise 0. The panel
    /// changes only when Php_18_16 receives the reply.
    /// </summary>
    void on_lock_click()
    {
        JSONNode Reg = new JSONClass();
        Reg["code"] = "18-16";
        Reg["data"] = new JSONClass();
        Reg["data"]["user_hero_id"] = heroInfo.getBackId();

        if (heroInfo.getLockon() == 0)
        {
            Reg["data"]["action"] = "1";
        }else{
            Reg["data"]["action"] = "0";
        }

        _root.NetProxyInc.send_to_socket_php(Reg, true);
    }

    void Php_18_16(EventData _v)
    {
        // A non-zero code leaves the panel unchanged.
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode _content = (_v.Data as JSONNode)["content"];
            _root.heroService.updateHeroList(_content);
            
            // Reloads the hero by the same back id from the updated list, then redraws in the
            // current mode so the lock label and stats match the server content.
            heroInfo = _root.heroService.loadDataByBackId(heroInfo.getBackId());
            SetInfo(heroInfo, markTag);

        }
    }

    void on_changeSkill_click()
    {
        SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
    }

    void on_close_click()
    {
        
        
        // Mode 1 reopens C_Squad and mode 4 shows the other squad again; other modes only remove
        // this panel.
        if (markTag == 1)
        {
            _root.MVCManagerInc.add_control("C_Squad", null);
        }
        else if (markTag == 4)
        {
            ViewOtherSquad.Show();
        }
        
        _root.MVCManagerInc.del_control("C_HeroInfo");
    }

    public void Destroy()
    {
        cleanControls();

        // Releases textures loaded under these group names; SetInfo loads the portrait under
        // HeroInfo.
        SceneConfig.instance().ReleaseTexture("HeroInfo");
        SceneConfig.instance().ReleaseTexture("HeroEvolution");
        
    }
    private void cleanControls()
    {

    }

    public void SetInfo(Hero hero,int _markTag)
    {
        markTag = _markTag;
        heroInfo = hero;
        JSONNode HeroInfo;
        // Mode 4 passes the other squad's bond hero list, so bond data is built against that list.
        if (markTag == 4)
        {
            HeroInfo = _root.heroService.getHeroInfoByBackId(heroInfo, ViewOtherSquad.getJIBanHeroList());
        }
        else
        {
            HeroInfo = _root.heroService.getHeroInfoByBackId(heroInfo);
        }
        // Mode 3 takes the portrait from getQuanjiangpic2; the other modes ask HeroIconUtil for
        // it.
        if(markTag != 3)
            Viewer.RoleIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicBySelf(hero,_root), "HeroInfo");
        else
            Viewer.RoleIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "HeroInfo");

        Viewer.RoleIcon.MakePixelPerfect();

        int heroColor = heroInfo.getColor();
        Viewer.RoleIconBg.color = ColorBgUtil.getColorBgIndex(heroColor);

        int stars = Viewer.stars.Length;
        // Turns on the first heroColor star objects and hides the rest; a colour of 3 leaves stars
        // 0 to 2 visible.
        for(int i=0;i<stars;i++)
        {
            if(i < heroColor)
            {
                Viewer.stars[i].active = true;
            }else
            {
                Viewer.stars[i].active = false;
            }
        }

        Viewer.StarGrid.Reposition();

        Viewer.StarHeroIconObj.SetActive(false);
        Viewer.HeroName.text = ColorBgUtil.getNameColorBgIndex(heroColor) + (string)HeroInfo["heroname"];

        Viewer.HeroQuality.text = (string)HeroInfo["heroquality"];
        Viewer.HeroLv.text = (string)HeroInfo["herolv"];
        // Text from code 10143, then the hero's strength level over the user's level, for example
        // 20/35.
        Viewer.StrengthLv.text = _root.getLanguageByCode(10143)+(string)HeroInfo["herostrengthlv"]+"/"+(string)_root.UserInfo["level"];
        Viewer.Command.text = (string)HeroInfo["command"];
        Viewer.Force.text = (string)HeroInfo["force"];
        Viewer.Wisdom.text = (string)HeroInfo["wisdom"];
        Viewer.Heath.text = (string)HeroInfo["heath"];
        Viewer.Attack.text = (string)HeroInfo["attack"];
        Viewer.Physicaldefense.text = (string)HeroInfo["physicaldefense"];
        Viewer.Magicaldefense.text = (string)HeroInfo["magicaldefense"];

        Viewer.Talent.text = (string)HeroInfo["talent"];
        Viewer.Jiban.text = (string)HeroInfo["jiban"];
        Viewer.HeroIntro.text = (string)HeroInfo["herointro"];
        Viewer.NormalSkilIntro.text = "[00ff00]"+(string)HeroInfo["normalskillname"] +"  [ffffff]"+ (string)HeroInfo["normalskillintro"];
        Viewer.AngrySkilIntro.text = "[00ff00]" + (string)HeroInfo["angryskillname"] + "  [ffffff]" + (string)HeroInfo["angryskillintro"];
        // Background heights follow the label heights read after the text is set: skill box 105
        // plus the anger label, bond 30 plus its label, talent 45 plus, intro 70 plus. A 40-pixel
        // anger label gives a 145-pixel skill box.
        int height = Viewer.AngrySkilIntro.height;
        Viewer.SkillBg.height = 105 + height;

        // An empty bond text hides the bond block's parent instead of sizing it.
        if (Viewer.Jiban.text == string.Empty)
        {
            Viewer.JibanBg.transform.parent.gameObject.SetActive(false);
            
        }
        else
        {
            
            height = Viewer.Jiban.height;
            Viewer.JibanBg.height = height + 30;
            
        }
        height = Viewer.Talent.height;
        Viewer.TalentBg.height = height + 45;

        height = Viewer.HeroIntro.height;
        Viewer.IntroBg.height = height + 70;

        if (heroInfo.getLockon() == 0)
        {
            Viewer.UnlockBtnLabel.text = _root.getLanguageByCode(10543);
        }
        else
        {
            Viewer.UnlockBtnLabel.text = _root.getLanguageByCode(10544);
        }
        // Table layout is requested after every height change, so the blocks stack at their new
        // sizes.
        Viewer.Table.repositionNow = true;
        position = HeroInfo["position"].AsInt;
        backId = (string)HeroInfo["heroid"];

        setBtns(position);

        initHeroEvolutionPanel(hero, HeroInfo["herolv"].AsInt);
    }

    /// <summary>
    /// Stores the position for initHeroEvolutionPanel, then arranges the buttons. Modes 3 and up
    /// hide five action buttons, show confirm in mode 3 or replace and put-down in mode 5, and
    /// return. Mode 2 also hides forward and strength. Position 0 versus non-zero picks a row of x
    /// offsets at y 43, and unused buttons move to x 1000.
    /// </summary>
    private void setBtns(int _heroType)
    {
        m_heroType = _heroType;
        if (3 <= markTag)
        {
            Viewer.ChangeSkillBtn.gameObject.SetActive(false);
            Viewer.ReplaceBtn.gameObject.SetActive(false);
            Viewer.AwakeBtn.gameObject.SetActive(false);
            Viewer.ForwardBtn.gameObject.SetActive(false);
            Viewer.StrengthBtn.gameObject.SetActive(false);

            if (markTag == 3)
            {
                Viewer.ConfirmBtn.gameObject.SetActive(true);
            }
            else if (markTag == 5)
            {
                Viewer.ReplaceHuobanBtn.gameObject.SetActive(true);
                Viewer.PutdownBtn.gameObject.SetActive(true);

                Viewer.ReplaceHuobanBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ReplaceHuoban")));
                Viewer.PutdownBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Putdown")));
            }

            return;
        }
        if (markTag == 2)
        {
            Viewer.ForwardBtn.gameObject.SetActive(false);
            Viewer.StrengthBtn.gameObject.SetActive(false);
            if (_heroType == 0)
            {
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-140, 43, 0);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(140, 43, 0);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                
            }
            else
            {
                // Only this branch shows the unlock button.
                Viewer.UnlockBtn.gameObject.SetActive(true);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-200, 43, 0);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(0, 43, 0);
                Viewer.UnlockBtn.transform.parent.localPosition = new Vector3(200, 43, 0);
            }
        }
        else
        {
            if (_heroType == 0)
            {
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(80, 43, 0);
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                Viewer.ForwardBtn.transform.parent.localPosition = new Vector3(-135, 43, 0);
                Viewer.StrengthBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                
            }
            else
            {
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(1000, 43, 0);
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-232, 43, 0);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(-66, 43, 0);
                Viewer.ForwardBtn.transform.parent.localPosition = new Vector3(80, 43, 0);
                Viewer.StrengthBtn.transform.parent.localPosition = new Vector3(215, 43, 0);
            }
        }
        
    }

    public void setViewOthers(M_ViewOtherSquad _modeler)
    {
        ViewOtherSquad = _modeler;
    }

    /// <summary>
    /// Evolution rows appear only for heroes with 4 or more stars and a non-zero position. Each
    /// entry of getHeroEvolutionList is cast to a string array and passed, with the hero level, to
    /// its row.
    /// </summary>
    private void initHeroEvolutionPanel(Hero hero, int heroLv)
    {
        if (hero.getStars() >= 4 && m_heroType != 0)
        {
            Viewer.HeroEvolutionPanel.SetActive(true);
            destroyHeroList();
            ArrayList heroEvolutionList = hero.getHeroEvolutionList();
            foreach (string[] heroInfo in heroEvolutionList)
            {
                Transform tmpHeroEvoluTrans = UnityEngine.Object.Instantiate(Viewer.HeroEvolutionTrsf) as Transform;
                tmpHeroEvoluTrans.parent = Viewer.HeroEvoGrid.transform;
                tmpHeroEvoluTrans.localPosition = Vector3.zero;
                tmpHeroEvoluTrans.localScale = Vector3.one;

                heroEvoluList.Add(tmpHeroEvoluTrans.gameObject);

                HeroEvolutionItem heroEvolution = tmpHeroEvoluTrans.GetComponent<HeroEvolutionItem>();
                heroEvolution.setInfo(heroInfo, heroLv);
            }

            StartCoroutine(resetHeroEvoGrid());
        }
        else
        {
            Viewer.HeroEvolutionPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 0.01 seconds so the new rows are in the grid before Reposition, then places the panel
    /// at 480, -7.
    /// </summary>
    private IEnumerator<WaitForSeconds> resetHeroEvoGrid()
    {
        yield return new WaitForSeconds(0.01f);
        Viewer.HeroEvoGrid.Reposition();
        Viewer.HeroEvolutionPanel.transform.localPosition = new Vector3(480, -7, 0);
    }

    private void destroyHeroList()
    {
        foreach (GameObject tmpHeroEvoluObj in heroEvoluList)
        {
            UnityEngine.Object.Destroy(tmpHeroEvoluObj);
        }
        heroEvoluList.Clear();
    }
}
