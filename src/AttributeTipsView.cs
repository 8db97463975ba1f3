/*
 * Pops up floating tips for gains in the player's attributes and animates changes in fight power.
 * Start snapshots MeVo's attribute values and fight points. Each UpdateMeAttribute call compares
 * MeVo against that snapshot, queues one green "+" message for each attribute whose difference is
 * above zero, starts the fight-power counter if the value moved, and then takes a new snapshot.
 * Update runs once per frame: it shows at most one queued message every 0.5 seconds on a pooled
 * label, drifts and fades the visible labels, and steps the fight-power counter. It closes the
 * view on a frame where no message was shown, no label is visible and the counter is idle.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.test;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;

public class AttributeTipsView : BaseView<AttributeTipsView>
{
    /// <summary>
    /// The child named Label. Init hides it and makes it the first entry of the msgObjs pool, and
    /// any further tip labels are cloned from it.
    /// </summary>
    private GameObject attLabel;

    /// <summary>
    /// Label for the fight-power change. While it is null, ShowZhanLi does nothing beyond updating
    /// curZhanLi.
    /// </summary>
    private UILabel zhanli;

    /// <summary>
    /// Fight points last handed to ShowZhanLi, used as the baseline for the next change. Start sets
    /// it from MeVo.
    /// </summary>
    private ulong curZhanLi;

    /// <summary>
    /// Signed change in fight points, negative for a drop. Its absolute value is the counter's
    /// target.
    /// </summary>
    private long addZl;

    /// <summary>
    /// Value the counter currently shows. It is never negative, and Update steps it toward the
    /// absolute value of addZl.
    /// </summary>
    private long tempAddZl;

    /// <summary>
    /// True while the fight-power label is counting or fading. While it is set, Update does not
    /// close the view.
    /// </summary>
    private bool showZl;

    public override bool waiting
    {
        get
        {
            return false;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/AttributeTips/AttributeTipsView.assetbundle";
        }
    }

    public override com.game.module.test.ViewLayer layerType
    {
        get
        {
            return com.game.module.test.ViewLayer.TopUILabyer;
        }
    }

    /// <summary>
    /// Records newZl as the new baseline first, so an unchanged value or a missing label still
    /// moves the baseline. For a real change it resets the counter to zero, places the label at
    /// (24, -130) fully opaque, and opens the view if needed; Update does the rest. Example: going
    /// from 1000 to 1250 gives addZl 250, and going from 1250 to 1000 gives -250.
    /// </summary>
    private void ShowZhanLi(ulong curZl, ulong newZl)
    {
        curZhanLi = newZl;
        if (curZl == newZl || zhanli == null)
        {
            return;
        }
        // Both values are cast to long before subtracting, so a drop gives a negative number
        // instead of wrapping around as ulong subtraction would.
        addZl = (long)newZl - (long)curZl;
        tempAddZl = 0L;
        this.showZl = true;
        NGUITools.SetActive(zhanli, true);
        this.zhanli.alpha = 1f;
        this.zhanli.transform.localPosition = new Vector3(24f, -130f, 0f);
        if (!IsOpened)
        {
            OpenView();
        }
    }

    /// <summary>
    /// Uses defPoint, which is (0, -100) in the view's local space.
    /// </summary>
    public void ShowAttributeTips(PropertyConst type, int value)
    {
        this.ShowAttributeTips(type, value, defPoint);
    }

    /// <summary>
    /// Only positive values are queued; zero and negative changes are dropped, so only gains are
    /// shown. The text comes from VoUtils.RoleAttrFormat with a "+" prefix and the high green
    /// color. The message is displayed later by Update, not here.
    /// </summary>
    public void ShowAttributeTips(PropertyConst type, int value, Vector2 point)
    {
        if (value <= 0)
        {
            return;
        }
        AttributMsg newMsg = new AttributMsg();
        newMsg.color = ColorConst.GREEN_HIGH_COLOR;
        newMsg.msg = VoUtils.RoleAttrFormat(type, (ulong)value, false, true, false, "+");
        newMsg.point = point;
        msgQueue.Enqueue(newMsg);
        if (!IsOpened)
        {
            OpenView();
        }
    }


    /// <summary>
    /// Adding attLabel to msgObjs makes the view's own label the first one reused, before any clone
    /// is made.
    /// </summary>
    protected override void Init()
    {
        attLabel = FindChild("Label");
        zhanli = FindInChild<UILabel>("zhanli");
        NGUITools.SetActive(zhanli, false);
        attLabel.SetActive(false);
        msgObjs.Add(attLabel);
    }

    /// <summary>
    /// UpdateMeAttribute does nothing until this runs. The snapshot taken here is the baseline for
    /// the first comparison.
    /// </summary>
    public void Start()
    {
        isStart = true;
        setValue();
        curZhanLi = MeVo.instance.FightPoint;
    }

    /// <summary>
    /// Makes UpdateMeAttribute a no-op until Start is called again. Tips that are already queued
    /// still play out.
    /// </summary>
    public void Stop()
    {
        isStart = false;
    }

    /// <summary>
    /// Copies MeVo's current values into the snapshot fields that UpdateMeAttribute subtracts from.
    /// Dodge is cast to uint here and back to int at the comparison.
    /// </summary>
    private void setValue()
    {
        Hp = MeVo.instance.Hp;
        Att = MeVo.instance.Att;
        AttMin = MeVo.instance.AttMin;
        AttMax = MeVo.instance.AttMax;
        Luck = MeVo.instance.Luck;
        DefP = MeVo.instance.DefP;
        DefM = MeVo.instance.DefM;
        DefRe = MeVo.instance.DefRe;
        Hit = MeVo.instance.Hit;
        Dodge = (uint)MeVo.instance.Dodge;
        Crit = MeVo.instance.Crit;
        Flex = MeVo.instance.Flex;
        DefThunder = MeVo.instance.DefThunder;
        DefFireWall = MeVo.instance.DefFireWall;
        DefIceFrost = MeVo.instance.DefIceFrost;
        HurtReP = MeVo.instance.HurtReP;
        HurtReM = MeVo.instance.HurtReM;
        HurtP = MeVo.instance.HurtP;
        HurtM = MeVo.instance.HurtM;
        HurtAddPerP = MeVo.instance.HurtAddPerP;
        HurtAddPerM = MeVo.instance.HurtAddPerM;
        RatioFire = MeVo.instance.RatioFireWall;
        RatioThunder = MeVo.instance.RatioThunder;
        RatioIce = MeVo.instance.RatioIceFrost;
        HurtFire = MeVo.instance.HurtFireWall;
        HurtThunder = MeVo.instance.HurtThunder;
        HurtIce = MeVo.instance.HurtIceFrost;
    }

    /// <summary>
    /// Each difference is the current value minus the snapshot, cast to int. For example, Hp going
    /// from 500 to 620 queues a +120 tip, while a drop is discarded by ShowAttributeTips. Tips are
    /// queued in this order and appear one every 0.5 seconds. The fight-power change is started
    /// first, so its counter runs alongside the tips.
    /// </summary>
    public void UpdateMeAttribute()
    {
        if (!isStart)
        {
            return;
        }
        ShowZhanLi(curZhanLi, MeVo.instance.FightPoint);
        ShowAttributeTips(PropertyConst.hp, (int)(MeVo.instance.Hp - Hp));
        ShowAttributeTips(PropertyConst.att_min, (int)(MeVo.instance.AttMin - AttMin));
        ShowAttributeTips(PropertyConst.att_max, (int)(MeVo.instance.AttMax - AttMax));
        ShowAttributeTips(PropertyConst.luck, (int)(MeVo.instance.Luck - Luck));
        ShowAttributeTips(PropertyConst.def_p, (int)(MeVo.instance.DefP - DefP));
        ShowAttributeTips(PropertyConst.def_m, (int)(MeVo.instance.DefM - DefM));
        ShowAttributeTips(PropertyConst.def_re, (int)(MeVo.instance.DefRe - DefRe));
        ShowAttributeTips(PropertyConst.hit, (int)(MeVo.instance.Hit - Hit));
        ShowAttributeTips(PropertyConst.dodge, MeVo.instance.Dodge - (int)Dodge);
        ShowAttributeTips(PropertyConst.crit, (int)(MeVo.instance.Crit - Crit));
        ShowAttributeTips(PropertyConst.flex, (int)(MeVo.instance.Flex - Flex));
        ShowAttributeTips(PropertyConst.def_thunder, (int)(MeVo.instance.DefThunder - DefThunder));
        ShowAttributeTips(PropertyConst.def_fire_wall, (int)(MeVo.instance.DefFireWall - DefFireWall));
        ShowAttributeTips(PropertyConst.def_ice_frost, (int)(MeVo.instance.DefIceFrost - DefIceFrost));
        ShowAttributeTips(PropertyConst.hurt_re_p, (int)(MeVo.instance.HurtReP - HurtReP));
        ShowAttributeTips(PropertyConst.hurt_re_m, (int)(MeVo.instance.HurtReM - HurtReM));
        // Only the damage pair matching the player's attack type is reported: HurtP and
        // HurtAddPerP for AttType.phy, and HurtM and HurtAddPerM for any other type.
        if (MeVo.instance.AttType == AttType.phy)
        {
            ShowAttributeTips(PropertyConst.hurt_p, (int)(MeVo.instance.HurtP - HurtP));
            ShowAttributeTips(PropertyConst.hurt_add_p, (int)(MeVo.instance.HurtAddPerP - HurtAddPerP));
        }
        else
        {
            ShowAttributeTips(PropertyConst.hurt_m, (int)(MeVo.instance.HurtM - HurtM));
            ShowAttributeTips(PropertyConst.hurt_add_m, (int)(MeVo.instance.HurtAddPerM - HurtAddPerM));
        }
        ShowAttributeTips(PropertyConst.ratio_fire_wall, (int)(MeVo.instance.RatioFireWall - RatioFire));
        ShowAttributeTips(PropertyConst.ratio_thunder, (int)(MeVo.instance.RatioThunder - RatioThunder));
        ShowAttributeTips(PropertyConst.ratio_ice_frost, (int)(MeVo.instance.RatioIceFrost - RatioIce));
        ShowAttributeTips(PropertyConst.hurt_fire_wall, (int)(MeVo.instance.HurtFireWall - HurtFire));
        ShowAttributeTips(PropertyConst.hurt_thunder, (int)(MeVo.instance.HurtThunder - HurtThunder));
        ShowAttributeTips(PropertyConst.hurt_ice_frost, (int)(MeVo.instance.HurtIceFrost - HurtIce));
        // Re-snapshotting after the comparison means the next call reports only changes made since
        // this one.
        setValue();
    }
    /// <summary>
    /// One queued tip: its text, its local position and its label color.
    /// </summary>
    private class AttributMsg
    {
        public string msg;

        public UnityEngine.Vector2 point;

        public Color color;
    }

    /// <summary>
    /// Non-generic queue of AttributMsg entries, read back in Update with an as cast.
    /// </summary>
    private Queue msgQueue = new Queue();

    /// <summary>
    /// Pool of tip labels. An inactive entry is free for reuse, and entries are never removed
    /// except by Destroy.
    /// </summary>
    private List<GameObject> msgObjs = new List<GameObject>();

    private ulong Hp;

    private ulong Att;

    private ulong AttMin;

    private ulong AttMax;

    private ulong DefP;

    private ulong DefM;

    private uint Luck;

    private uint DefRe;

    private uint Hit;

    private uint Dodge;

    private uint Crit;

    private uint Flex;

    private ulong DefThunder;

    private ulong DefFireWall;

    private ulong DefIceFrost;

    private uint HurtReP;

    private uint HurtReM;

    private uint HurtAddPerP;

    private uint HurtAddPerM;

    private ulong HurtP;

    private ulong HurtM;

    private ulong HurtFire;

    private ulong HurtThunder;

    private ulong HurtIce;

    private uint RatioFire;

    private uint RatioThunder;

    private uint RatioIce;

    private Vector2 defPoint = new Vector2(0f, -100f);

    /// <summary>
    /// Set by Start and cleared by Stop. UpdateMeAttribute checks it before doing anything.
    /// </summary>
    private bool isStart;

    /// <summary>
    /// Earliest Time.time for the next queued tip, which spaces tips at least 0.5 seconds apart.
    /// </summary>
    private float nextTime;

    /// <summary>
    /// Earliest Time.time for the next counter step; steps are 0.1 seconds apart.
    /// </summary>
    private float nextTime_zl;

    /// <summary>
    /// Time.time after which the finished counter starts to fade. It is set one second after the
    /// counter reaches its target.
    /// </summary>
    private float overTime;


    /// <summary>
    /// over starts true, and every branch that still has work sets it false.
    /// </summary>
    public override void Update()
    {
        bool over = true;
        if (this.msgQueue.Count > 0 && Time.time >= this.nextTime)
        {
            over = false;
            this.nextTime = Time.time + 0.5f;
            AttributMsg msg = this.msgQueue.Dequeue() as AttributMsg;
            GameObject item = null;
            // Reuses the first hidden label. Only when every label is in use is a new one cloned
            // from attLabel under this view and added to the pool.
            foreach (GameObject msgObject in this.msgObjs)
            {
                if (!msgObject.activeInHierarchy)
                {
                    item = msgObject;
                    break;
                }

            }
            if (item == null)
            {
                item = NGUITools.AddChild(this.gameObject, this.attLabel);
                this.msgObjs.Add(item);
            }
            UILabel label = item.GetComponent<UILabel>();
            label.alpha = 1f;
            label.text = msg.msg;
            label.color = msg.color;
            item.transform.localPosition = new Vector3(msg.point.x, msg.point.y);
            item.SetActive(true);
        }
        // Each visible label rises 1.4 units and loses 0.03 alpha per frame. Starting from alpha
        // 1, it is hidden after about 34 frames and returns to the pool.
        for (int i = 0; i < this.msgObjs.Count; i++)
        {
            GameObject msgObject = this.msgObjs[i];
            if (msgObject.activeInHierarchy)
            {
                over = false;
                Vector3 localPos = msgObject.transform.localPosition;
                localPos.y += 1.4f;
                msgObject.transform.localPosition = localPos;
                UILabel label = msgObject.GetComponent<UILabel>();
                float alpha = (label.alpha -= 0.03f);
                if (alpha <= 0f)
                {
                    msgObject.SetActive(false);
                }

            }

        }
        if (this.showZl)
        {
            over = false;
            // The comparison uses the absolute value because the counter shows only the magnitude;
            // the direction is carried by the prefix text.
            if (this.tempAddZl == Math.Abs(this.addZl))
            {
                // After the one-second hold, the label rises 10 units and loses 0.1 alpha per
                // frame. It hides itself after about ten frames, which ends the animation.
                if (Time.time >= this.overTime)
                {
                    Vector3 localPos = this.zhanli.transform.localPosition;
                    localPos.y += 10f;
                    this.zhanli.transform.localPosition = localPos;
                    UILabel label = this.zhanli;
                    float alpha = (label.alpha -= 0.1f);
                    if (alpha <= 0f)
                    {
                        this.showZl = false;
                        NGUITools.SetActive(this.zhanli, false);
                    }

                }

            }
            else
            {
                if (Time.time >= this.nextTime_zl)
                {
                    this.nextTime_zl = Time.time + 0.1f;
                    ulong a = 0uL;
                    string s = string.Empty;
                    // Picks the prefix word: one language key while counting toward a gain and
                    // another for a drop. For a drop addZl is negative, so it is below the
                    // non-negative tempAddZl.
                    if (this.addZl > this.tempAddZl)
                    {
                        s = LanguageManager.GetWord("AttributeTipsView_1800");
                    }
                    else
                    {
                        if (this.addZl < this.tempAddZl)
                        {
                            s = LanguageManager.GetWord("AttributeTipsView_1900");
                        }

                    }
                    // Steps each decimal digit of the shown value one toward the matching digit of
                    // the target, and stops when both numbers have no digits left. Example: going
                    // from 0 to a target of 352 shows 111, 222, 332, 342 and then 352. The count
                    // therefore takes as many 0.1-second steps as the target's largest digit.
                    for (int i = 0; i < 30; i++)
                    {
                        double n = Math.Pow(10.0, i);
                        ulong aa = (ulong)(Math.Abs(this.addZl) / n);
                        ulong bb = (ulong)(this.tempAddZl / n);
                        if (aa == 0uL && bb == 0uL)
                        {
                            break;
                        }
                        aa %= 10uL;
                        bb %= 10uL;
                        if (aa == bb)
                        {
                            a += (ulong)(aa * n);
                        }
                        else
                        {
                            if (aa > bb)
                            {
                                a += (ulong)((bb + 1uL) * n);
                            }
                            else
                            {
                                a += (ulong)((bb - 1uL) * n);
                            }

                        }

                    }
                    this.tempAddZl = (long)a;
                    this.zhanli.text = s + this.tempAddZl;
                    // Once the target is reached, the final value is held for one second before
                    // the fade begins.
                    if (Math.Abs(this.addZl) == this.tempAddZl)
                    {
                        this.overTime = Time.time + 1f;
                    }

                }

            }

        }
        if (over)
        {
            this.CloseView();
        }

    }

    /// <summary>
    /// Drops the references to pooled labels and discards any tips not yet shown.
    /// </summary>
    public override void Destroy()
    {
        this.msgObjs.Clear();
        this.msgQueue.Clear();
    }

}
