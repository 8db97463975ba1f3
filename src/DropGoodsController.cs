/*
 * Runs one dropped item on the battle map. Start reads the GameObject name "type-itemId-count"
 * into dropType, goodsValue and dropNum. Update then decides each frame whether the player picks
 * the item up. HP and energy drops restore HP or MP in ShowMasterAddAttr and dispose the item at
 * once. Other drops go through OpenBoxCallBack, which records the drop key and UI position with
 * BattleMode and plays a sound. isGetBox blocks every pick-up path once it is set, so an item is
 * picked at most once. FlyToMe is a separate coroutine that moves the item into the hero, credits
 * it to BattleView and disposes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Hud;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Buff;
using UnityEngine;


public class DropGoodsController : MonoBehaviour
{
    /// <summary>
    /// Set by both pick-up paths; once true, Update and BePicked return without doing anything.
    /// </summary>
    private bool isGetBox = false;
    private bool isMedicine = false;
    private bool isHPMedicine = false;
    private bool isMPMedicine = false;
    public uint goodsValue;
    private int dropType;
    public uint dropNum;
    /// <summary>
    /// Shared by every drop: how many items are waiting to fly, used as the stagger index in
    /// _FlyToMe.
    /// </summary>
    public static int flyNum = 0;
    public BaseDisplay Me;
    /// <summary>
    /// Spawn time; an auto-pickable box drop is picked once more than 2 seconds have passed since
    /// it.
    /// </summary>
    private float startTime = 0;

    void Start()
    {
        //产生掉落物品，首先定义golua预置解析，预置的名称为 类型-物品ID-物品数量
        //然后怪物掉落类似1-99000047-3的模型，怪物根据策划需求，配置默认掉落物品数量。策划根据物品ID去物品表里取 物品的类型和数值。
        //1-99000047  1表示药水，99000047物品ID 物品数值4*10000
        //2-99000047  2表示能量，99000047 物品ID 物品数值4*10000
        //698表示提升战力
        //700表示金币
        //--------------------------------
        string[] name = gameObject.name.Split(new char[] { '-' });

        // The name needs at least three '-'-separated integer parts, e.g. "1-99000047-3" gives
        // type 1, item 99000047 and count 3; any other form makes Parse or the index throw.
        dropType = int.Parse(name[0]);
        goodsValue = uint.Parse(name[1]);
        dropNum = uint.Parse(name[2]);

        startTime = Time.time;

        // Only DRUG and ENERGY count as medicine; every other type, including unknown ones, is
        // handled as a box.
        switch (dropType)
        {
            case ItemsDropType.DRUG:
                this.isHPMedicine = true;
                this.isMPMedicine = false;
                this.isMedicine = true;
                break;
            case ItemsDropType.ENERGY:
                this.isMPMedicine = true;
                this.isHPMedicine = false;
                this.isMedicine = true;
                break;
            case ItemsDropType.PROMOTE_POWER:
            case ItemsDropType.SYSTEM_ITEM:
            case ItemsDropType.GOLD:
            default:
                this.isMedicine = false;
                this.isHPMedicine = false;
                this.isMPMedicine = false;
                break;
        }
    }

    /// <summary>
    /// Manual pick-up, guarded like Update so a second call does nothing.
    /// </summary>
    public void BePicked()
    {
        if (isGetBox)
            return;

        if (isMedicine)
            pickUpMedicine();
        else
            pickUpBox();
    }

    /// <summary>
    /// 检测扫描拾取药水等物品
    /// </summary>
    void Update()
    {
        if (isGetBox)
        {
            return;
        }
        else if (isMedicine)
        {
            // With cannotAutoPick set, a potion is taken only when the hero is inside GetBox
            // range, which is 4.5 units in that mode.
            if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))
            {
                pickUpMedicine();
            }
            else if (Me.cannotAutoPick == false && !Me.cannotPick && (Singleton<BattleMode>.Instance.IsHalfAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))))
            {
                // When auto-pick is allowed, the potion is taken at once in half-auto battle, or
                // when the hero is within 0.8 units.
                pickUpMedicine();
            }
            else
            {
                // A potion still lying there is disposed once the map may go to the next phase, so
                // it is lost rather than carried over.
                if (MapMode.CanGoToNextPhase)
                {
                    Me.Dispose();
                }
            }
        }
        else if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))
        {
            // In manual mode a box opens only when the hero stands in range; startTime -1 turns
            // off the 2-second timer test below.
            pickUpBox();
            startTime = -1;
        }
        else
        {
            // && binds tighter than ||, so an auto-pickable box opens when any of these holds:
            // more than 2 seconds since spawn, half-auto battle, hero within range, or the next
            // phase allowed.
            if (Me.cannotAutoPick == false && !Me.cannotPick && (startTime > 0 && Time.time - startTime > 2F || (Singleton<BattleMode>.Instance.IsHalfAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position) || MapMode.CanGoToNextPhase))))
            {
                pickUpBox();
                startTime = -1;
            }
        }
    }

    private void pickUpMedicine()
    {
        // The flag is set before Dispose so that no later frame or BePicked call picks the item
        // again.
        isGetBox = true;
        ShowMasterAddAttr();
        Me.Dispose();
        SoundMgr.Instance.PlayUIAudio(com.game.vo.SoundId.SOUND_ID_3024);
    }

    private void pickUpBox()
    {
        isGetBox = true;
        OpenBoxCallBack();
    }

    void OpenBoxCallBack()
    {
        // Maps the drop's world position to the screen with the main camera, then into UI camera
        // space, so UI effects start at the drop's on-screen spot.
        Vector3 pos = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);
        pos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(pos);
        Singleton<BattleMode>.Instance.GoodsPos = pos;

        Singleton<BattleMode>.Instance.AddDropKey(Me.GetVo().Key);
        switch (dropType)
        {
            case ItemsDropType.GOLD:
                SoundMgr.Instance.PlayUIAudio(com.game.vo.SoundId.SOUND_ID_3023);
                // Gold text appears only in manual mode and shows a random 30 to 49, since
                // Random.Range with ints excludes the upper bound; it is not goodsValue.
                if (Me.cannotAutoPick)
                {
                    HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me, HeadInfoItemType.Gold, "+" + UnityEngine.Random.Range(30, 50), true);
                }
                break;
            case ItemsDropType.PROMOTE_POWER:
                SoundMgr.Instance.PlayUIAudio(com.game.vo.SoundId.SOUND_ID_3025);                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 判断角色和箱子的距离，达到一定距离开箱子
    /// </summary>
    /// <param name="pos"></param>
    public bool GetBox(Vector3 pos)
    {
        // The test is a square on x and z only, ignoring height: with range 0.8, x off by 0.5 but
        // z off by 0.9 is out of range.
        float acceptRange = 0.8f;
        if (Me.cannotAutoPick)
        {
            acceptRange = 4.5f;
        }

        if (Mathf.Abs(pos.x - transform.position.x) <= acceptRange)
        {
            if (Mathf.Abs(pos.z - transform.position.z) <= acceptRange)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 主角喝药之后显现的提示
    /// </summary>
    void ShowMasterAddAttr()
    {
        Vector3 pos = gameObject.transform.position;
        // The item's value string becomes ints: [0] is the value type and [1] the amount.
        SysItemVo _itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsValue);
        int[] itemValue = StringUtils.GetStringToInt(_itemVo.value);
        int valueType = itemValue[0];
        uint itemValueNum = (uint)itemValue[1];
        string textValue = string.Empty;

        if (isHPMedicine)
        {
            // Type 2 is parts per ten thousand of max HP: Hp 5000 with amount 4000 gives ceil(5000
            // × 0.4) = 2000.
            if (valueType == 2) //万分比的话先算数值
            {
                itemValueNum = (uint)Mathf.CeilToInt(MeVo.instance.Hp * (itemValueNum / 10000.0f));
            }

            // Clamps to max HP; the head text below still shows the full amount even when clamped.
            if (MeVo.instance.CurHp + itemValueNum < MeVo.instance.Hp)
            {
                MeVo.instance.CurHp += itemValueNum;
            }
            else
            {
                MeVo.instance.CurHp = MeVo.instance.Hp;
            }

            if (AppMap.Instance.me.Controller != null)
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.HP, "+" + itemValueNum);
            // HP healing is also sent to BuffUpdateHpMp when the map needs syncing; MP healing is
            // not.
            if (MapParser.Instance.NeedSyn)
            {
                Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, itemValueNum);
            }
        }

        if (isMPMedicine)
        {
            // Same per-ten-thousand rule, based on max MP.
            if (valueType == 2) //万分比的话先算数值
            {
                itemValueNum = (uint)Mathf.CeilToInt(MeVo.instance.Mp * (itemValueNum / 10000.0f));
            }

            if (MeVo.instance.CurMp + itemValueNum < MeVo.instance.Mp)
            {
                MeVo.instance.CurMp += itemValueNum;
            }
            else
            {
                MeVo.instance.CurMp = MeVo.instance.Mp;
            }

            if (AppMap.Instance.me.Controller != null)
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.MP, "+" + itemValueNum);
        }
    }

    public void FlyToMe()
    {
        StartCoroutine(_FlyToMe());
    }

    IEnumerator _FlyToMe()
    {
        // The first 30 waiting items are delayed 0.05 × n seconds (0, 0.05, … 1.45); once flyNum
        // reaches 30, items start at once without raising the count.
        if (flyNum < 30)
        {
            yield return new WaitForSeconds(0.05f * flyNum++);
        }

        MeDisplay hero = AppMap.Instance.me;
        Me.ShowFootShadow(false);

        EffectMgr.Instance.ClearFoTarget(this.gameObject);

        // The scale shrinks from 1 toward 0.8 at 2 per second, about 0.1 s, and arrival is only
        // tested after that.
        float sc = 1;
        Vector3 scale = transform.localScale;
        do
        {
            if (AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
                break;
            // Waits one frame before each step.
            yield return 0;
            if (sc > 0.8)
            {
                sc -= Time.deltaTime * 2f;
                transform.localScale = scale * sc;
            }

            if (hero.GoBase == null) break;
            Vector3 mePosition = hero.GoBase.transform.position;
            // Each frame closes the fraction 6 × deltaTime of the remaining gap, so the item eases
            // in and slows as it nears the hero.
            transform.position = Vector3.Lerp(transform.position, mePosition, Time.deltaTime * 6f);

            if (sc > 0.8) continue;
            Vector3 delta = transform.position - mePosition;

            // Arrival is a squared distance of at most 0.3, about 0.55 units.
            if (delta.sqrMagnitude <= 0.3) break;
        } while (true);
        // The item is credited even when the loop ended early because the hero was gone.
        Singleton<BattleView>.Instance.AddItemNum(this.goodsValue, dropNum);
        Me.Dispose();
        flyNum--;
        // Clamped because items that skipped the delay also decrement the count.
        flyNum = Math.Max(0, flyNum);
    }
}
