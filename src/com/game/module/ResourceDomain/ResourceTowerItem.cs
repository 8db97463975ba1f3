/*
 * Controls one tower slot on the main resource-domain screen. Init caches the child widgets and
 * wires three clicks. SetData uses the object's numeric name to find the slot's domain info and
 * sets the label and buttons from the tower state. With no data it shows the opening level. In
 * state 1 it shows a help button, enabled only if help has not been sought yet. The action button
 * is hidden in state 0. Clicks go to ResourceDomainControl: finish now with a confirm in state 1,
 * claim in state 2, help, and opening the details popup in state 0.
 */
using Com.Game.Module.Manager;
using com.game.cmd;
using PCustomDataType;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;


using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.utils;

namespace com.game.module.ResourceDomain
{
    class ResourceTowerItem : MonoBehaviour
    {
        private Button btn;
        private Button btn_Help;
        private UILabel txtTime;
        private UILabel txtName;
        private UISprite spTower;
        private PResource data;
        private SysResourceDomainVo sysVo;
        private DomainInfo info;

        public ResourceTowerItem() { }

        public void Init()
        {
            btn = NGUITools.FindInChild<Button>(gameObject, "btn");
            btn_Help = NGUITools.FindInChild<Button>(gameObject, "btn_help");
            txtTime = NGUITools.FindInChild<UILabel>(gameObject, "time");
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            spTower = NGUITools.FindInChild<UISprite>(gameObject, "tower");
            btn.onClick = onBtnlick;
            btn_Help.onClick = onBtnHelp;
            spTower.GetComponent<Button>().onClick = onTowerClick;
        }

        public void SetData(PResource _data)
        {
            this.data = _data;
            // The domain comes from the object's name, which ResourceDomainView sets to the slot
            // index plus 1; a non-numeric name makes uint.Parse throw.
            info = Singleton<ResourceDomainMode>.Instance.GetDomainInfo(uint.Parse(gameObject.name));
            txtName.text = string.Format("{0}Lv.{1}", info.name, data == null ? 1 : data.lvl);
            //表示领奖按钮
            btn.SetActive(false);
            btn_Help.SetActive(false);
            if (data==null)
            {
                // A null data means the tower is not available yet, so the time label shows the
                // level it opens at instead.
                txtTime.text = string.Format(LanguageManager.GetWord("ResourceTowerItem_100"), info.openLv);
            }
            else
            {
                if (data.state == 1)
                {
                    btn_Help.SetActive(true);
                    // The help button stays visible but is disabled once seekHelped is non-zero.
                    if (data.seekHelped == 0)
                    {
                        btn_Help.isEnabled = true;
                    } else
	                {
                        btn_Help.isEnabled = false;
	                }
                    btn.label.text = LanguageManager.GetWord("ResourceTowerItem_200");
                }
                else
                {
                    //领奖时领取
                    btn.label.text = LanguageManager.GetWord("ResourceTowerItem_300");
                }
                UpdateTime();
                // The action button is shown only for non-zero states; state 0 leaves only the
                // tower sprite clickable.
                btn.SetActive(data.state != 0);
            }
        }
        //求助
        private void onBtnHelp(GameObject go)
        {
            if (data == null)
            {
                return;
            }
            Singleton<ResourceDomainControl>.Instance.Request10(data.resId);
        }
        //立即完成与领奖事件
        private void onBtnlick(GameObject go)
        {
            if (data==null)
            {
                return;
            }
            if (data.state == 1)
            {
                // The number shown in the confirm is restTime divided by the first diam value of
                // price entry 4760, rounded up; for example, restTime 125 and value 60 give
                // ceil(2.08) = 3.
                uint cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4760u).diam[0];
                int time = Mathf.CeilToInt(data.restTime / (cost * 1f));
                string tips = string.Format(LanguageManager.GetWord("ResourceTowerItem_400"), time);
                ConfirmMgr.Instance.ShowOkCancelAlert(tips, "OK_CANCEL", () =>
                {
                    // The callback reads data when OK is pressed, so a SetData call while the
                    // dialog is open changes which resId is sent.
                    Singleton<ResourceDomainControl>.Instance.Request6(data.resId);
                }, NGUIText.Alignment.Automatic);
            }
            else if (data.state == 2)
            {
                Singleton<ResourceDomainControl>.Instance.Request7(data.resId);
            }
        }

        //塔界面点击事件
        private void onTowerClick(GameObject go)
        {
            if (data == null)
            {
                return;
            }
            if (data.state == 0)//待开启
            {
                // ResPic must be set before OpenView, because the details view reads it in
                // HandleAfterOpenView.
                Singleton<ResourceTowerDetailsView>.Instance.ResPic = spTower.spriteName;
                Singleton<ResourceTowerDetailsView>.Instance.OpenView(data);
            }
            else if (data.state == 1)//工作中
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceTowerItem_500"), MessageManager.ShowType.NORMAL);
            }
            else if (data.state == 2)//待领取
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceTowerItem_600"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Called both from SetData and from the main view's code-10 refresh. Only state 1 shows a
        /// countdown; every other state clears the label.
        /// </summary>
        public void UpdateTime()
        {
            if (data == null)
            {
                return;
            }
            if (data.state == 1)
            {
                txtTime.text = TimeUtil.GetTimeHhmmss((int)data.restTime);
            }
            else
            {
                txtTime.text = string.Empty;
            }
        }
    }
}
