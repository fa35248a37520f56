/*
 * Lists every skill a pet species can learn. allAvaliableSkillInit reads the comma list in
 * sg_pet.normalskill and looks up each id in sg_pet_skill. For each one it clones the SkillItemT
 * template under SkillGrid and wires it through a new C_PetSkillItem filled by setDefaultInfo. The
 * close button removes the C_PetSkillPreview control.
 */
using UnityEngine;
using SimpleJSON;

public class M_PetSkillPreview : ModelBase
{
    public V_PetSkillPreview Viewer;
    public C_PetSkillPreview Controler;

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
    }

    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_PetSkillPreview");
    }

    public void Destroy()
    {

    }

    //所有可激活技能
    public void allAvaliableSkillInit(string _id)
    {
        Transform tempTrans;

        Transform lineBoxT = Viewer.SkillGrid.transform;
        JSONNode tempNode = null;

        string skillIdList = string.Empty;
        int petId;
        // On unparsable input TryParse leaves petId at 0.
        int.TryParse(_id, out petId);
        string sql = "SELECT * FROM sg_pet WHERE id=" + petId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            tempNode = q.GetOneData();
            skillIdList = (string)tempNode["normalskill"];
        }
        q.Release();

        // An empty list still splits into one empty entry, which TryParse turns into skill id 0.
        string[] skillIdArr = skillIdList.Split(","[0]);

        for (int i = 0, length = skillIdArr.Length; i < length; i++)
        {
            string skill_id = skillIdArr[i];
            int skillId;
            int.TryParse(skill_id, out skillId);

            sql = "SELECT * FROM sg_pet_skill WHERE id=" + skillId;
            q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
            while (q.Step())
            {
                tempNode = q.GetOneData();
            }
            q.Release();


            // Clones are named item0, item1 and so on, placed at the grid origin at unit scale.
            // Each item's model object is parented under this preview, not under the grid.
            tempTrans = Object.Instantiate(Viewer.SkillItemT) as Transform;
            tempTrans.name = "item" + i;
            tempTrans.parent = lineBoxT;
            tempTrans.localPosition = Vector3.zero;
            tempTrans.localScale = Vector3.one;

            C_PetSkillItem PetSkillItemInc = new C_PetSkillItem();
            PetSkillItemInc.Build(tempTrans.gameObject, transform);
            PetSkillItemInc.Modeler.setDefaultInfo(tempNode);
        }
    }
}
