/*
 * Tracks the damage dealt in a battle mode and the silver reward it earns, and shows both together
 * with the remaining round count. set_hurt adds damage and recomputes the silver, and reflash
 * copies the values into the view labels.
 */
using UnityEngine;
using SimpleJSON;

public class M_FightYaoQianShu : M_FightFx
{
    // 魔界摇钱树的父 mvc

    // partsview
    public M_Battle _parent;
    public V_FightYaoQianShu Viewer;
    public C_FightYaoQianShu Controler;


    // 伤害的数值
    public int Hurt=0;

    // 奖励的物品
    public int Sliver=0;

    // 通过的回合数
    public int PassRound=0;

    // 伤害等级与奖励物品的映射
    int[,] _rewardMap ={
          {5000,150000}
        , {20000,200000}
        , {50000,200000}
        , {100000,300000}
        , {200000,500000}
        , {350000,500000}
        , {500000,500000}
    };

    // 初始化 主要是生成UI
    public virtual void init()
    {
        Controler.create_view();
    }

    // 销毁
    public virtual void Destory()
    {
        GameObject.Destroy(Viewer.gameObject);
    }

    // 刷新UI
    public virtual void reflash()
    {
        Viewer.Hurt.text = Hurt.ToString();
        Viewer.Sliver.text = Sliver.ToString();

        // Shows 5 minus PassRound, so a PassRound of 2 displays "3".
        Viewer.PassRound.text = (5-PassRound).ToString();
    }

    // 计算伤害对奖励的效果
    public virtual void set_hurt( int _n)
    {
        Hurt+= _n;
        int _len=_rewardMap.GetLength(0);
        // The silver is one tenth of the total damage plus the bonus of every tier reached, and
        // the tiers add up. For example, a damage of 25000 gives 2500 + 150000 + 200000 = 352500.
        Sliver=Hurt/10;
        for(int i=0;i<_len;i++){
        if(Hurt>=_rewardMap[i,0]){
        Sliver+=_rewardMap[i,1];       
        }}
    }
}
