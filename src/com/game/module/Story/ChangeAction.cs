/*
 * Turns the local player into another model for a scripted sequence, or back again. ParseNode
 * reads the model id, the target type and the att ratio from the node. Run passes these to
 * DisplayCreater to set up MeVo and then calls ChangeBody on the local player's display.
 * CanInterrupt stays false until ChangeBodyCallback reports that the model has loaded, or until
 * Run catches an exception.
 */
using System;
using com.u3d.bases.display.character;
using UnityEngine;
using com.u3d.bases.display;
using com.game;
using com.game.vo;
using com.game.manager;
using com.net;

namespace Com.Game.Module.Story
{
    public class ChangeAction : BaseAction
    {
        protected string Id;
        protected string resourceType = null;
        protected bool modelLoaded = false;
        protected uint attRadio = 1;
        protected const string TARGET_ME = "me";
        protected const string TARGET_NPC = "npc";
        protected const string TARGET_PET = "pet";
        protected string targetType = TARGET_NPC;

        public ChangeAction()
        {
            
        }

        /// <summary>
        /// Becomes true once the new model has loaded, or once Run has failed, so the action can
        /// still finish after an error.
        /// </summary>
        public override bool CanInterrupt
        {
            get
            {
                return modelLoaded;
            }
        }

        public override void Update()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            Id = node.GetValue("@id");
            string type = node.GetValue("@targetType");
            // If the targetType attribute is missing or empty, the target defaults to npc.
            targetType = string.IsNullOrEmpty(type) ? TARGET_NPC : type;
            // uint.Parse throws on a missing or non-numeric att attribute, and ParseNode has no
            // handler for that.
            attRadio = uint.Parse(node.GetValue("@att"));
        }

        public override void Run()
        {
            try
            {
                if (targetType == TARGET_NPC)
                {
                    // The npc path parses Id as a numeric model id and passes the load callback
                    // through DisplayCreater.
                    DisplayCreater.SetMeVoChange(MeVo.instance, uint.Parse(Id), ChangeBodyCallback);
                    AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2, attRadio);
                }
                else if (targetType == TARGET_ME)
                {
                    // The me path ignores Id and att, and ChangeBody gets false, -1 and a ratio of
                    // 1.
                    DisplayCreater.SetMeVoNoChange(MeVo.instance, ChangeBodyCallback);
                    AppMap.Instance.me.ChangeBody(MeVo.instance, false, -1, 1);
                }
                else if (targetType == TARGET_PET)
                {
                    DisplayCreater.SetPetChangeVo(MeVo.instance, uint.Parse(Id));
                    // The pet path sets the load callback on MeVo directly instead of passing it
                    // to DisplayCreater.
                    MeVo.instance.ModelLoadCallBack = ChangeBodyCallback;
                    AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2, attRadio);
                }
            }
            catch (Exception e)
            {
                // Marks the model as loaded so CanInterrupt returns true even though the change
                // failed.
                modelLoaded = true;
                Log.error(this, "ChangeAction error, exception is: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Runs once the new model has loaded: attaches main-follow effect "999" at zero offset to
        /// the display's GoBase, then flags the load as complete.
        /// </summary>
        void ChangeBodyCallback(BaseDisplay display)
        {
            com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero);
            modelLoaded = true;
        }

        public override void Clear()
        {
        }
    }
}
