/*
 * Handles character rebirth: Reborn sends an empty request to the server, and the handler for
 * command "822" plays a full-screen effect and notifies RoleRebornMode when the result code is 0,
 * or shows the error text otherwise. The two setLvView overloads render a level into a UI node
 * that has separate reborn and non-reborn children, picking the layer and sprite from
 * RoleRebornMode's level arithmetic.
 */
using Proto;
using System.IO;
using UnityEngine;
using com.game.vo;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.effect;

namespace com.game.module.RoleReborn
{
    class RoleRebornControl:BaseControl<RoleRebornControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // Registers the rebirth result handler on the network dispatcher under command string
            // "822".
            AppNet.main.addCMD("822", Fun_3_54);
        }
        void Fun_3_54(com.net.interfaces.INetData receiveData)
        {
            RoleRebirthMsg_3_54 msg = new RoleRebirthMsg_3_54();
            msg.read(receiveData.GetMemoryStream());

            // Code 0 means the rebirth went through; any other code is passed to ErrorCodeManager
            // for display.
            if (msg.code == 0)
            {
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetMainEffectUrl("20068"),Vector3.zero,null,true, 
                    (effect) => 
                    {
                        // The effect is moved forward to z 60 and put on the "TopUI" layer once it
                        // has been created.
                        effect.transform.localPosition = new Vector3(0,0,60);
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                    }
                , false, true,false,false);
                // The data update lets listeners of RoleRebornMode refresh their views after a
                // rebirth.
                Singleton<RoleRebornMode>.Instance.DataUpdate(RoleRebornMode.UPDATE_REBORN);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <param name="reborn">有转生的图层</param>
        /// <param name="noReborn">没转生的图层</param>
        public void setLvView(int lv, GameObject reborn, GameObject noReborn, string color = "[4e321e]")
        {
            bool isReborn = Singleton<RoleRebornMode>.Instance.IsReborn(lv);
            // Exactly one of the two layers is active: the reborn layer for levels above 150, the
            // plain layer otherwise.
            noReborn.SetActive(!isReborn);
            reborn.SetActive(isReborn);
            UILabel lv_txt;
            if (isReborn)   //有转生
            {
                 lv_txt = NGUITools.FindInChild<UILabel>(reborn, "lv");
                if (lv_txt)
                {
                    lv_txt.text = lv.ToString();
                }
                UISprite reborn_txt = NGUITools.FindInChild<UISprite>(reborn, "reborn");
                if (reborn_txt)
                {
                    // The sprite name is the rebirth count followed by "zhuan", so level 200 gives
                    // "1zhuan".
                    reborn_txt.spriteName= Singleton<RoleRebornMode>.Instance.GetReborn(lv)+ "zhuan";
                }
            }
            else
            {
                lv_txt = NGUITools.FindInChild<UILabel>(noReborn, "lv");
            }
            // In both branches the label ends up showing the level within the current cycle,
            // wrapped in the color code, so level 200 shows 50.
            if (lv_txt)
            {
                lv_txt.text = ColorUtils.GetColorText(color, Singleton<RoleRebornMode>.Instance.GetLv(lv).ToString());
            }
        }
        public void Reborn()
        {
            // The request has an empty body and is sent as module 3, message 54.
            AppNet.gameNet.send(new MemoryStream(), 3, 54);
        }
        /// <summary>
        /// 带转生的等级图层
        /// </summary>
        public void setLvView(int lv, GameObject parent,string color = "[4e321e]")
        {
            // Expects the parent to have children named "reborn" and "noReborn".
            GameObject reborn = NGUITools.FindChild(parent, "reborn");
            GameObject noReborn = NGUITools.FindChild(parent, "noReborn");
            setLvView(lv, reborn,noReborn, color);
        }
    }
}
