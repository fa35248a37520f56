/*
 * Shows the result of a hero-card draw and lets the player draw again. setInfo picks one of two
 * layouts: a single-card view filled in place from the first entry's "info" node, or a multi-card
 * view that spawns one card per drawn hero under MupParent and animates them in with staggered
 * tweens. All buy buttons go through on_buy_click, which stores the requested count and sends one
 * of two socket requests. The isLimitHero flag, raised by setInfo when the entry's "isLimitInto"
 * is "1", decides which request is sent. shopid and count are shared state read by the request
 * builders, so setInfo must run before any buy click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using SimpleJSON;

public class M_ShopCard : ModelBase
{
    public V_ShopCard Viewer;

    public C_ShopCard Controler;

    private int shopid;

    private string heroid;

    /// <summary>
    /// Once set by setInfo it stays true across later setInfo calls until on_close_click clears it,
    /// and while true every buy uses send_php39_8 instead of send_php12_2.
    /// </summary>
    private bool isLimitHero;

    private bool isTenCardInto;

    /// <summary>
    /// Card count taken from the clicked button's event data; both request builders copy it into
    /// the request as a string.
    /// </summary>
    private int count;

    /// <summary>
    /// Holds the cards spawned by the last multi-card draw so cleanRewards can destroy them;
    /// tenCardReward writes slot i for the i-th drawn hero.
    /// </summary>
    private GameObject[] rewardObjs = new GameObject[10];

    /// <summary>
    /// ContinueBuyBtn and OneCardBtn pass 1, and TenCardBtn passes 10, as the event data that
    /// on_buy_click casts back to int.
    /// </summary>
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.ViewHeroBtn.onClick.Add(new EventDelegate(this, "on_view_click", new EventData(this, null)));
        Viewer.ContinueBuyBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 1)));
        Viewer.ShareBtn.onClick.Add(new EventDelegate(this, "on_share_click", new EventData(this, null)));

        Viewer.OneCardBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 1)));
        Viewer.TenCardBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 10)));

    }

    public void Destroy()
    {
        // Every sprite and background loaded here is tagged "ShopCard", so this single call
        // releases all of them.
        SceneConfig.instance().ReleaseTexture("ShopCard");
    }
    private void change_head(string _name)
    {
        Viewer.HeroIcon.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + _name,"ShopCard");
    }

    /// <summary>
    /// herolist.Count picks the layout: exactly one entry uses the single-card view, and any other
    /// count, zero included, goes to the multi-card branch. In the single-card view, index 0 is
    /// handled as the free draw, which shows a bag count instead of a price.
    /// </summary>
    public void setInfo(List< JSONNode> herolist, JSONNode info, int index)
    {
        shopid = info["id"].AsInt;
        int herolistcount = herolist.Count;
        if (herolistcount == 1)//单抽
        {
            // A single draw needs no input blocker, and the multi-card buttons are hidden.
            Viewer.EnabledClick.SetActive(false);
            Viewer.MupBtnsObj.active = false;
            JSONNode item = herolist[0]["info"];
            heroid = item["id"].Value;
            int stars = item["stars"].AsInt;
            int color = item["color"].AsInt;
            Vector3 postion;
            if (index == 0)//免费购买
            {
               
                // Only the first matching bag entry's count is shown; with no entry the label
                // reads 0.
                List<Goods> goodlist = _root.BagDataInc.getGoodsByItemId(60001);
                if (goodlist.Count == 0)
                {
                    Viewer.PropNums.text="0";
                }
                else
                {
                    Viewer.PropNums.text = goodlist[0].getCount().ToString() ;
                }
                Viewer.PropNums.gameObject.active = true;
                Viewer.Price.gameObject.active = false;
            }
            else//付费一抽
            {
                // The paid single draw shows the retry and view buttons that tenCardReward hides.
                Viewer.ContinueBuyBtn.gameObject.active = true;
                Viewer.ViewHeroBtn.gameObject.active = true;
                Viewer.PropNums.gameObject.active = false;
                Viewer.Price.text=info["gold"];
                Viewer.Price.gameObject.active = true;
                // Any value other than the exact string "1" leaves isLimitHero as it was.
                if (info["isLimitInto"].Value == "1")
                {
                    Viewer.OneMoreBuyTxt.text = string.Format(_root.getLanguageByCode(1088), " 1 ");//再来一抽
                    isLimitHero = true;
                }
            }
            //分享按钮
            if (stars < 5)//紫色以下的星级，不显示分享
            {
                Viewer.ShareBtn.gameObject.active = false;
                postion = Viewer.CloseBtn.transform.localPosition;
                postion.x = 0;
                Viewer.CloseBtn.transform.localPosition = postion;
            }
            else
            {
                Viewer.ShareBtn.gameObject.active = true;
                Viewer.CloseBtn.transform.localPosition = new Vector3(160, -184, 0);
            }
           
            Viewer.HeroName.text = ColorBgUtil.getNameColorBgIndex(color) + item["name"];
            string headpic = item["quanjiangpic2"];
            change_head(headpic);
            // Turning OneCard off and on again fires its OnDisable/OnEnable even if it was already
            // active, so the reveal on it runs again.
            Viewer.OneCard.SetActive(false);
            Viewer.OneCard.SetActive(true);

            // Shows the first `stars` entries of Stars and hides the rest; for example, 3 stars
            // with five slots shows slots 0 to 2, and a value above the array length shows them
            // all.
            int starmax = Viewer.Stars.Length;
            for (int i = 0; i < starmax; i++)
            {
                if (i < stars)
                {
                    Viewer.Stars[i].SetActive(true);
                }
                else
                {
                    Viewer.Stars[i].SetActive(false);
                }
            }
            Viewer.Grid.Reposition();
            Viewer.OneRewardObj.SetActive(true);
            
        }
        else
        {
            // setEnableClick hides the blocker after 2 s; with ten cards the last tween starts at
            // 0.9 s and ends by 1.1 s, so the cards are in place before input returns.
            Invoke("setEnableClick", 2f);
            int price=info["gold"].AsInt;
            int remainSecond = info["freeremainseconds"].AsInt;
            // A positive freeremainseconds shows the single-draw price, and zero or less shows the
            // free tag instead.
            if (remainSecond > 0)
            {
                Viewer.MupPrice.gameObject.SetActive(true);
                Viewer.MupPrice.text = price.ToString();
                Viewer.FreeOneTag.SetActive(false);
            }
            else
            {
                Viewer.MupPrice.gameObject.SetActive(false);
                Viewer.FreeOneTag.SetActive(true);
            }
            Viewer.Price.text = info["tengold"].Value;
            // With "isLimitInto" set to "1", the free tag is always hidden and the single price
            // always shown, overriding the choice just made; both retry labels are also rewritten.
            if (info["isLimitInto"].Value == "1")
            {
                Viewer.FreeOneTag.SetActive(false);//10连抽，特价卡牌的情况，屏蔽 免费抽牌
                isTenCardInto = true;
                isLimitHero = true;
                //单抽
                Viewer.MupPrice.gameObject.SetActive(true);
                Viewer.MupPrice.text = price.ToString();
                Viewer.OneMore.text = string.Format(_root.getLanguageByCode(1088), " 1 ");//再来一抽
                Viewer.TenMore.text = string.Format(_root.getLanguageByCode(1088), " 10 ");//再来一抽
                

            }
            // Old cards are destroyed before new ones are spawned, so rewardObjs holds only this
            // draw.
            cleanRewards();
            tenCardReward(herolist);
         }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so DetachChildren also pulls every child off
    /// MupParent at once, which keeps MupGrid from laying out cards still waiting to be destroyed.
    /// </summary>
    private void cleanRewards()
    {
        int length = rewardObjs.Length;
        for (int i = 0; i < length; i++)
        {
            UnityEngine.Object.Destroy(rewardObjs[i]);
            rewardObjs[i] = null;
        }
        Viewer.MupParent.DetachChildren();
    }

    /// <summary>
    /// Hides the input blocker; it is reached from the two-second Invoke in setInfo and when a buy
    /// is refused because the bag is full.
    /// </summary>
    public void setEnableClick()
    {
        Viewer.EnabledClick.SetActive(false);
    }

    /// <summary>
    /// Each card starts at scale 4, rotated 90° about x, then shrinks to 0.85 over 0.2 s while its
    /// rotation snaps to identity. Both tweens wait 0.1 s per index, so card 3 starts at 0.3 s.
    /// </summary>
    private void tenCardReward(List< JSONNode> herolist)//10连抽的效果
    {
        int cardCount = herolist.Count;
        Viewer.OneRewardObj.active = false;

        Viewer.PropNums.gameObject.active = false;
        Viewer.ViewHeroBtn.gameObject.active = false;
        Viewer.ContinueBuyBtn.gameObject.active = false;
        

        SceneConfig config = SceneConfig.instance();
        for (int i = 0; i < cardCount; i++)
        {
             JSONNode item = herolist[i]["info"];
            int stars = item["stars"].AsInt;
            Transform temp = Instantiate(Viewer.HeroCard) as Transform;
            temp.parent = Viewer.MupParent;
            temp.localPosition = new Vector3(0, 0, 0);
            temp.localEulerAngles = new Vector3(90f,0f,0f);
            temp.localScale = new Vector3(4f, 4f, 4f);

            ShopHeroIcon HeroCard = temp.GetComponent("ShopHeroIcon") as ShopHeroIcon;
            HeroCard.Name.text = ColorBgUtil.getNameColorBgIndex(item["color"].AsInt) + item["name"];
            // Every sprite and background is loaded under the "ShopCard" tag that Destroy
            // releases.
            HeroCard.HeadTexture.sprite = config.LoadSprite("FightHead/" + item["zhanjiangpic"], "ShopCard");
            HeroCard.BackGoundTexture.mainTexture = config.LoadTexture("CardBackGround/" + HeroUtil.getRoleIconBgTexture(stars), "ShopCard");
            HeroCard.Grid.Reposition();
            rewardObjs[i] = temp.gameObject;
            TweenScale tween = TweenScale.Begin(temp.gameObject, 0.2f, new Vector3(0.85f, 0.85f, 0.85f));
            tween.delay = 0.1f*i;
            TweenRotation tween1 = TweenRotation.Begin(temp.gameObject, 0.001f, Quaternion.identity);
            tween1.delay = 0.1f*i;
            tween1.from = new Vector3(90f, 0, 0);
            
        }
        // The multi-card buttons are shown only after all cards exist and the grid has laid them
        // out.
        Viewer.MupGrid.Reposition();
        Viewer.MupBtnsObj.active = true;
        
       
    }

    /// <summary>
    /// Removes the controller, then fires "checkNextNode"; both flags are reset so the next opening
    /// starts as a regular draw.
    /// </summary>
    public void on_close_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_ShopCard");
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
        isTenCardInto = false;
        isLimitHero = false;
    }

    public void on_share_click(EventData e)
    {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10459));
    }

    /// <summary>
    /// heroid is set only by the single-card branch of setInfo, which is the only branch that shows
    /// this button.
    /// </summary>
    public void on_view_click(EventData e)
    {
        C_HeroInfo control = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", control);
        Hero herosd = _root.heroService.LoadSampleById(heroid);
        control.Modeler.SetInfo(herosd, 3);
    }

    /// <summary>
    /// A single buy clears the previous multi-card result; a ten-card buy instead shows the input
    /// blocker, which stays until setEnableClick runs.
    /// </summary>
    public void on_buy_click(EventData e)
    {
        count = (int)e.Data;
        if (count == 1)
        {
            cleanRewards();
        }
        else
        {
            Viewer.EnabledClick.SetActive(true);
        }
        if (isLimitHero)
        {
            send_php39_8();
        }
        else
        {
            send_php12_2();
        }
        
    }

    /// <summary>
    /// Sends request "12-2" with the shop id and count as strings, only when checkBagFull returns
    /// 0; any other result just lifts the input blocker.
    /// </summary>
    public void send_php12_2()
    {
        if (BagData.instance().checkBagFull(true) == 0)
        {
            JSONNode json = new JSONClass();
            json["code"] = "12-2";
            json["data"] = new JSONClass();
            json["data"]["store_id"] = shopid.ToString();
            json["data"]["count"] = count.ToString();
            _root.NetProxyInc.send_to_socket_php(json, true);
        }
        else
        {
            setEnableClick();
        }
    }

    /// <summary>
    /// Works like send_php12_2 but sends code "38-9" and puts the shop id under "type".
    /// </summary>
    public void send_php39_8()
    {
        if (BagData.instance().checkBagFull(true) == 0)
        {
            JSONNode json = new JSONClass();
            json["code"] = "38-9";
            json["data"] = new JSONClass();
            json["data"]["type"] = shopid.ToString();
            json["data"]["count"] = count.ToString();
            _root.NetProxyInc.send_to_socket_php(json, true);
        }
        else
        {
            setEnableClick();
        }
        
    }
}
