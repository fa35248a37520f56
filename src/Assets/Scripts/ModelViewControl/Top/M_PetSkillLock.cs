/*
 * Runs the popup that locks or unlocks one pet skill. setSkillInfo fills it from a tile's cached
 * data and stores the skill id plus the opposite of the current lock state as the action to send.
 * The lock button sends a 26-10 request with the current pet id, then a 26-1 pet info request.
 * Php_26_10 handles the reply: it shows a tip, refreshes the purse and the PetMain top bar, and
 * closes the popup. Handlers registered in init are removed in Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class M_PetSkillLock : ModelBase
{
    public V_PetSkillLock Viewer;
    public C_PetSkillLock Controler;

    int userPetId;   //神宠ID
    int petSkillId;      //被锁定技能ID
    int lockState;   //加锁或解锁0/1

    //构造
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.LockBtn.onClick.Add(new EventDelegate(this, "on_LockBtn_click", new EventData(this, null)));

        //加锁解锁事件
        EventCenter.instance().asyn_add(this, "Php_26_10");
        EventCenter.instance().asyn_add(this, "Php_26_10_error");
    }

    //加、解锁请求
    public void aboutLockRequest()
    {
        // Sends the pet, the skill and the action. For example, a skill whose tile state is 1
        // (locked) sends action 0.
        JSONNode _g = new JSONClass();
        _g["code"] = "26-10";
        _g["data"] = new JSONClass();
        _g["data"]["user_pet_id"].AsInt = userPetId;
        _g["data"]["pet_skill_id"].AsInt = petSkillId;
        _g["data"]["action"].AsInt = lockState;

        _root.NetProxyInc.send_to_socket_php(_g, true);
    }



    public void Destroy()
    {
        //加锁解锁事件
        EventCenter.instance().remove(this, "Php_26_10");
        EventCenter.instance().remove(this, "Php_26_10_error");
    }

    //加/解锁事件
    public void Php_26_10(EventData e)
    {
        // lockState holds the action just sent, so 0 and 1 choose different tips.
        if (lockState == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10376));
        }
        else if (lockState == 1)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10377));
        }

        //锁定消耗刷新铜钱数据
        JSONNode _purseData = (e.Data as JSONNode)["content"]["purse"];
        _root.RefreshPurse(_purseData);

        // If no object named PetMain exists, Find returns null and this call throws.
        GameObject.Find("PetMain").GetComponent<M_PetMain>().setTopInfo();
       
        _root.MVCManagerInc.del_control("C_PetSkillLock");
    }

    //错误
    public void Php_26_10_error(EventData e)
    {

    }

    //skill锁
    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_PetSkillLock");
    }

    //技能锁按钮
    public void on_LockBtn_click(EventData e)
    {
        //灵兽技能锁定
        userPetId = GameObject.Find("PetMain").GetComponent<M_PetMain>().getCurrentBackPetId();

        aboutLockRequest();

        //请求信息
        petInfoRequest();
    }

    //技能锁定详细
    public void setSkillInfo(JSONNode _skillInfo, string[] _buffData, int _lockState, string qualityType, Color _color,string _level)
    {
        // For example, tile state 0 stores action 1, and state 1 stores action 0. Any other value
        // leaves lockState and the caption unchanged.
        if (_lockState == 0)//1锁0未锁 跟Display颠倒
        {
            Viewer.LockOrUnlock.text = _root.getLanguageByCode(10378);
            lockState = 1;
        }
        else if (_lockState == 1)
        {
            Viewer.LockOrUnlock.text = _root.getLanguageByCode(10379);
            lockState = 0;
        }

        Viewer.SkillBg.spriteName = qualityType;
        Viewer.SkillName.color = _color;

        JSONNode tempNode;

        int skillId = _skillInfo["petskill_id"].AsInt;

        //被锁定技能id
        petSkillId = skillId;

        // If several rows match, the last one sets name and icon. If none match, both keep their
        // previous values.
        string sql = "SELECT * FROM sg_pet_skill WHERE id=" + skillId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            tempNode = q.GetOneData();

            Viewer.SkillName.text = (string)tempNode["name"];

            Viewer.SkillPic.spriteName = (string)tempNode["icon"];
        }
        q.Release();

        Viewer.SkillLevel.text = _level;
        Viewer.SkillDesLevel.text = "lv." + _level;
        // An empty third entry means the skill has one affix, so the second description pair is
        // hidden.
        string d = _buffData[2];
        if (d == string.Empty)
        {
            Viewer.DesThreeT.active = false;
        }
        else
        {
            Viewer.DesThreeT.active = true;
        }

        for (int i = 0; i < 4; i++)
        {
            Viewer.Des[i].text = _buffData[i];
        }
        // Colons are added only to the two name labels, so Atk becomes Atk:.
        Viewer.Des[0].text += ":";
        Viewer.Des[2].text += ":";
    }

    //个人信息请求
     public void petInfoRequest()
    {
        JSONNode _g = new JSONClass();
        _g["code"] = "26-1";
        // The 26-1 request carries an empty data field.
        _g["data"] = string.Empty;

        _root.NetProxyInc.send_to_socket_php(_g, true);
    }

}
