/*
 * Widgets for one achievement row. The "1" fields serve a reached achievement. The "2" fields,
 * Inactive, GrayBg, the slider and the percent label serve one still in progress, as chosen by
 * M_StarAchiItem.
 */
using UnityEngine;

public class V_StarAchiItem : MonoBehaviour
{
    public UILabel AchiName1 = null;
    public UILabel AchiName2 = null;
    public UILabel AchiNeedFavor1 = null;
    public UILabel AchiNeedFavor2 = null;
    public Transform WhetherComplete = null;
    public Transform GrayBg = null;
    public UISprite ItemPic = null;
    public UISprite ItemPicBg = null;
    public UILabel NeededFavor = null;
    public Transform Active = null;
    public Transform Inactive = null;
    public UISlider FavorValue = null;
    public UILabel FavorPercent = null;

}
