/*
 * Shows or hides a display by setting its GameObject active or inactive: -1 is the local player,
 * -2 is the story pet, and any other id is a created monster. For the player and the pet, the name
 * label and title are also changed, but only when the matching StoryMode flag is set.
 */
using UnityEngine;
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using System;

namespace Com.Game.Module.Story
{
    public class VisibleAction : BaseAction
    {
        private string createId;
        private bool visible;

        public VisibleAction()
        {
            
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            // Convert.ToBoolean returns false for a missing attribute, so the display is hidden.
            visible = Convert.ToBoolean(node.GetValue("@visible"));
        }

        private void ShowMe(bool visible)
        {
            // Deactivating the whole GameObject hides the model and everything under it.
            AppMap.Instance.me.Controller.gameObject.SetActive(visible);
            // The name label and title follow visible only when RoleGoActive is set, and each one
            // only if it exists.
            if (StoryMode.Instance.RoleGoActive)
            {
                if (null != AppMap.Instance.me.Controller.GoName)
                {
                    AppMap.Instance.me.Controller.SetGoNameVisible(visible);
                }
                if (null != AppMap.Instance.me.GoTitle)
                {
                    MeVo.instance.SetTitleActive(visible);
                }
            }
            // Main effect "20006" is switched off whether the player is being shown or hidden.
            GameObject go = com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("20006");
            if (null != go) { go.SetActive(false); }
        }

        private void ShowMePet(bool visible)
        {
            if(AppMap.Instance.me.StroyPetDisplay == null) { return; }
            AppMap.Instance.me.StroyPetDisplay.Controller.gameObject.SetActive(visible);
            // The pet's name label is changed only when PetGoActive is set and the label exists.
            if (StoryMode.Instance.PetGoActive && null != AppMap.Instance.me.StroyPetDisplay.Controller.GoName)
            {
                AppMap.Instance.me.StroyPetDisplay.Controller.SetGoNameVisible(visible);
            }
        }

        public override void Run()
        {
            if ("-1" == createId)
            {
                ShowMe(visible);
            }
            else if ("-2" == createId)
            {
                ShowMePet(visible);
            }
            else
            {
                // Other ids are looked up only as created actions. No special-role check is made
                // here.
                CreateAction ca = StoryMode.Instance.GetCreateAction(createId);
                AppMap.Instance.GetMonster(ca.MonsterId).Controller.gameObject.SetActive(visible);
            }
        }
    }
}
