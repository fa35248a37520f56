/*
 * Holds the skill preview popup's close button, its item template and the grid its clones go
 * under.
 */
using UnityEngine;

public class V_PetSkillPreview : MonoBehaviour {
    public MVCEventTrigger CloseBtn;
    public Transform SkillItemT;
    public UIGrid SkillGrid;
}
