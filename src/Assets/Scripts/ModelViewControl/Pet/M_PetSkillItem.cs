/*
 * Fills one pet skill tile and opens the skill lock popup when its picture is clicked. setShowView
 * fills a tile for a skill the pet owns: the level comes from the pet's skilldata string, name,
 * icon and quality from sg_pet_skill, and up to two affix lines from sg_affix with values from the
 * skill's buff list; it also caches what the popup needs. setDefaultInfo fills a preview tile from
 * a sg_pet_skill row, at level 1 and with clicks off. on_click hands the cached skill, buff texts,
 * lock state, quality sprite, colour and level to a new C_PetSkillLock.
 */
using UnityEngine;
using SimpleJSON;

public class M_PetSkillItem:ModelBase
{
    public V_PetSkillItem Viewer;
    public C_PetSkillItem Controler;

    /// <summary>
    /// Cached by setShowView for on_click; setDefaultInfo never sets it or the fields below.
    /// </summary>
    JSONNode skillInfo;
    /// <summary>
    /// Copy of the four PlusData label texts taken at the end of setShowView.
    /// </summary>
    string[] plusBuffData;
    /// <summary>
    /// 1 means locked; any other value is treated as unlocked by the show and hide logic.
    /// </summary>
    int lockState;
    Color fontColor;
    /// <summary>
    /// Background sprite name chosen from the skill quality, reused by the lock popup.
    /// </summary>
    string qualityType = string.Empty;

    public void init()
    {
        Viewer.PicClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
        // Allocated here, so init must run before setShowView writes into it; sized for the four
        // PlusData labels.
        plusBuffData = new string[4];
    }

    public void Destroy()
    {

    }

    //skill点击
    public void on_click(EventData e)
    {
        // A new popup control is created and registered on every click. Tiles filled by
        // setDefaultInfo have their collider off, so only tiles filled by setShowView pass real
        // cached values here.
        C_PetSkillLock C_PetSkillLockInc = new C_PetSkillLock();
        _root.MVCManagerInc.add_control("C_PetSkillLock", C_PetSkillLockInc);
        C_PetSkillLockInc.Modeler.setSkillInfo(skillInfo, plusBuffData, lockState, qualityType, fontColor, Viewer.SkillLevel.text);    
    }

    //我的宠物技能列表
    //激活技能_26_5
    public void activeSkill(string[] _plusData, int _plusNum, string _skillQuality, string _skillName, string _skillLevel)
    {
        // _skillQuality must be an integer string, or int.Parse throws.
        Viewer.SkillBg.spriteName = ColorBgUtil.getBgColor1ByIndex(int.Parse(_skillQuality));

        // _plusData needs two entries, or four when _plusNum is non-zero. Value texts get a '+'
        // prefix, so {"Atk","10"} shows Atk and +10.
        Viewer.PlusData[0].text = _plusData[0];
        Viewer.PlusData[1].text = "+" + _plusData[1];
        Viewer.SkillName.text = _skillName;

        // When _plusNum is 0 the second affix line is blanked. Any other value shows it.
        if (_plusNum == 0)
        {
            Viewer.PlusData[2].text = string.Empty;
            Viewer.PlusData[3].text = string.Empty;
        }
        else
        {
            Viewer.PlusData[2].text = _plusData[2];
            Viewer.PlusData[3].text = "+" + _plusData[3];
        }
    }

    public void cancleLock()
    {
        // Only the icon is hidden: lockState keeps its old value, so a later click still passes
        // the old state to the popup.
        Viewer.Lock.gameObject.SetActive(false);
    }

    //技能可激活列表
    public void setShowView(JSONNode _petInfo,JSONNode _skillInfo, int _lockState, bool _clickState = true)
    {
        skillInfo = _skillInfo;
        lockState = _lockState;
        
        if (lockState == 1)//0未锁,1锁
        {
            Viewer.Lock.gameObject.SetActive(true);
        }
        else
        {
            Viewer.Lock.gameObject.SetActive(false);
        }
        Viewer.TextT.active = true;
        
        //哪里点击判断
        if (_clickState)
        {
            (Viewer.SkillPic.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
        }
        else
        {
            (Viewer.SkillPic.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
        }

        string abilityStr = string.Empty;
        string[] abilityArr;
        string affix = string.Empty;
        JSONNode tempNode;

        // The same id is matched in the pet's skilldata and in sg_pet_skill.
        int skillId = _skillInfo["petskill_id"].AsInt;

        string userPetSkillData = (string)_petInfo["skilldata"];
        // skilldata is a comma list of id|level pairs. For example "101|3,102|5" with skillId 102
        // sets the level label to 5. With no match the label keeps its old text; a pair that
        // matches but has no '|' throws when index 1 is read.
        string[] allPetSkillList = userPetSkillData.Split(","[0]);
        for (int i = 0; i < allPetSkillList.Length; i++)
        {
            string[] petSkillList = allPetSkillList[i].Split("|"[0]);
            if (int.Parse(petSkillList[0]) == skillId)
            {
                Viewer.SkillLevel.text = petSkillList[1].ToString();
            }
        }

        // If several rows match, the last one wins. If none match, affix stays empty and the
        // int.Parse below throws.
        string sql = "SELECT * FROM sg_pet_skill WHERE id=" + skillId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            tempNode = q.GetOneData();

            Viewer.SkillName.text = (string)tempNode["name"];

            affix = (string)tempNode["quality"];
            // The icon always comes from slot 3 of PetAtlas.
            Viewer.SkillPic.atlas = Viewer.PetAtlas[3];
            if (tempNode["icon"] != null || tempNode["icon"] != string.Empty)
            {
                Viewer.SkillPic.width = 80;
                Viewer.SkillPic.height = 80;
                Viewer.SkillPic.spriteName = (string)tempNode["icon"];
            }
            else
            {
                Viewer.SkillPic.width = 80;
                Viewer.SkillPic.height = 80;
                Viewer.SkillPic.spriteName = string.Empty;
            }

            // abilitydata uses the same comma and '|' layout. Only the affix id before '|' is used
            // here; the shown value comes from the buff array.
            abilityStr = (string)tempNode["abilitydata"];
        }
        
        q.Release();

        //名称颜色及等级框颜色
        int quality = int.Parse(affix);
        // One quality number picks both the name colour and the background sprite. Both are cached
        // so the lock popup can reuse them.
        fontColor = ColorBgUtil.getColorBgIndex(quality);
        Viewer.SkillName.color = fontColor;
        qualityType = ColorBgUtil.getBgColor1ByIndex(quality);
        Viewer.SkillBg.spriteName = qualityType;

        //获取属性值
        abilityArr = abilityStr.Split(","[0]);
        // Values are matched by position: buff entry i goes with the i-th affix. For example
        // abilitydata "5|x,7|y" with buff ["20","30"] shows affix 5 +20 and affix 7 +30.
        JSONNode buffData_  = _skillInfo["buff"];
        for (int i = 0, length = abilityArr.Length; i < length; i++)
        {
            string oneBuff = abilityArr[i];
            string[] buffArr = oneBuff.Split("|"[0]);
            int affixId = int.Parse(buffArr[0]);

            string sql_ = "SELECT * FROM sg_affix WHERE A=" + affixId;
            SQLiteQuery q_ = new SQLiteQuery(_root.ConnDBInc.DB, sql_);
            while (q_.Step())
            {
                tempNode = q_.GetOneData();

                string affix_ = (string)tempNode["B"];

                // Only the first two affixes are shown; later ones are queried but ignored. The
                // first one also blanks the second line, so a one-affix skill shows no stale text.
                if (i == 0)
                {
                    Viewer.PlusData[0].text = affix_;
                    Viewer.PlusData[1].text = "+" + (string)buffData_[i];
                    Viewer.PlusData[2].text = string.Empty;
                    Viewer.PlusData[3].text = string.Empty;
                }
                else if (i == 1)
                {
                    Viewer.PlusData[2].text = affix_;
                    Viewer.PlusData[3].text = "+" + (string)buffData_[i];
                }
            }
            q_.Release();
        }
        //用于技能弹窗
        for (int i = 0; i < 4; i++)
        {
            // The snapshot is taken after the loop, so it holds exactly what the tile shows.
            plusBuffData[i] = Viewer.PlusData[i].text;
        }
    }

    /// <summary>
    /// Fills a preview tile straight from a sg_pet_skill row, with no pet data. Clicks are
    /// disabled, quality is read as a number, and affix values come from abilitydata itself rather
    /// than from a buff array.
    /// </summary>
    public void setDefaultInfo(JSONNode _skillInfo)
    {
        (Viewer.SkillPic.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
        Viewer.TextT.active = true;
        Viewer.SkillName.text = (string)_skillInfo["name"];
        Viewer.SkillBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_skillInfo["quality"].AsInt);
        if (_skillInfo["icon"] != null || _skillInfo["icon"] != string.Empty)
        {
            Viewer.SkillPic.width = 80;
            Viewer.SkillPic.height = 80;
            Viewer.SkillPic.spriteName = (string)_skillInfo["icon"];
        }
        else
        {
            Viewer.SkillPic.width = 80;
            Viewer.SkillPic.height = 80;
            Viewer.SkillPic.spriteName = string.Empty;
        }

        JSONNode tempNode;

        int quality = _skillInfo["quality"].AsInt;
        Viewer.SkillName.color = ColorBgUtil.getColorBgIndex(quality);

        // Each entry is affixId|value, so "5|20" shows the name of affix 5 and +20. An entry
        // without '|' throws when index 1 is read.
        string abilityStr = (string)_skillInfo["abilitydata"];
        string[] abilityArr;

        abilityArr = abilityStr.Split(","[0]);

        for (int i = 0, length = abilityArr.Length; i < length; i++)
        {
            string oneBuff = abilityArr[i];
            string[] buffArr = oneBuff.Split("|"[0]);
            int affixId = int.Parse(buffArr[0]);

            string sql_ = "SELECT * FROM sg_affix WHERE A=" + affixId;

            SQLiteQuery q_ = new SQLiteQuery(_root.ConnDBInc.DB, sql_);
            while (q_.Step())
            {
                tempNode = q_.GetOneData();
                string affix_ = (string)tempNode["B"];

                if (i == 0)
                {
                    Viewer.PlusData[0].text = affix_;
                    Viewer.PlusData[1].text = "+" + buffArr[1];
                    Viewer.PlusData[2].text = string.Empty;
                    Viewer.PlusData[3].text = string.Empty;
                }
                else if (i == 1)
                {
                    Viewer.PlusData[2].text = affix_;
                    Viewer.PlusData[3].text = "+" + buffArr[1];
                }
                // The level is set to 1 only when an affix row is found; otherwise the label keeps
                // its old text.
                Viewer.SkillLevel.text = "1";
            }
            q_.Release();
        }
    }
}
