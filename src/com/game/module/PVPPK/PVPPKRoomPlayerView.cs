/*
 * Draws one seat of a PvP room: name with reborn level, fight point, wins, a rotatable 3D role
 * model and, for the room owner, a kick button on other players' seats. The model is loaded
 * asynchronously, and OnModelLoadComplete attaches it to the container and to the spin control.
 * The model is kept while the same player id keeps arriving and is rebuilt when the id changes.
 * SetNone and Dispose release it.
 */
using UnityEngine;
using Proto;
using Com.Game.Module;
using com.game.manager;
using com.game.module.test;
using com.game.module.fight;
using com.game;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.RoleReborn;

namespace com.game.module.PVPPK
{
    public class PVPPKRoomPlayerView : MonoBehaviour
    {
        UILabel lab_winNum;
        UILabel lab_title;
        UILabel lab_none;
        GameObject bg_bottom;
        Button btn_expel;
        UILabel lab_fight;
        private GameObject modelContianer;
        private SpinWithMouse spin;
        private RoleDisplay role;
        /// <summary>
        /// Id of the player whose model is held in role. It is 0 after Dispose.
        /// </summary>
        private ulong roleID = 0;

        private PCustomDataType.PPkPlayer info;

        void Awake()
        {
            lab_title = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_title");
            bg_bottom = NGUITools.FindChild(this.gameObject, "bg_bottom");
            lab_winNum = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_winNum");
            lab_fight = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_fight");
            btn_expel = NGUITools.FindInChild<Button>(this.gameObject, "btn_expel");
            btn_expel.onClick = OnExpelClick;

            lab_none = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_none");
            NGUITools.SetActive(lab_none, false);
            modelContianer = NGUITools.FindChild(this.gameObject, "modelContianer");
            spin = modelContianer.GetComponent<SpinWithMouse>();

        }

        public void SetInfo(PCustomDataType.PPkPlayer info)
        {
            this.info = info;

            NGUITools.SetActive(lab_none, false);
            lab_title.text = string.Format("{0} {1}", 
                Singleton<RoleRebornMode>.Instance.GetRebornAndLv(info.lvl),
                info.name);
            NGUITools.SetActive(lab_title, true);

            lab_fight.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomPlayerView_100"), info.fightPoint);
            lab_winNum.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomPlayerView_200"), info.win);
            // Keeps the model when the same id is refreshed, for example 1001 again, so it is not
            // loaded a second time. A different id disposes the model and builds a new one.
            if (role != null && roleID != info.id)
            {
                role.Dispose();
                role = null;
            }

            if(role == null)
            {
                roleID = info.id;
                role = new RoleDisplay();
                // The model is attached later in OnModelLoadComplete, not here.
                role.CreateRole(info.job, info.weapon, 0, info.fashion, 0, info.wing, 0, new Com.Game.Module.Role.ModelControl(OnModelLoadComplete),
                    1
                    );
            }

            // Hidden by default. It is shown only when the local player owns the room and this
            // seat belongs to someone else.
            btn_expel.SetActive(false);
            if (Singleton<PVPPKMode>.Instance.RoomOwnerID == MeVo.instance.Id && info.id != MeVo.instance.Id)
            {
                btn_expel.SetActive(true);
            }
        }

        /// <summary>
        /// Sets role to null, so the next SetInfo builds a fresh model even if the same id returns.
        /// </summary>
        public void SetNone()
        {
            lab_title.text = string.Empty;
            NGUITools.SetActive(lab_title, false);
            btn_expel.SetActive(false);
            lab_fight.text = string.Empty;
            lab_winNum.text = string.Empty;
            NGUITools.SetActive(lab_none, true);
            if(role != null)
            {
                role.Dispose();
                role = null;
            }
        }


        /// <summary>
        /// Parents the loaded model under the container and turns it 180 degrees around Y. It also
        /// disables the cloth collider and makes the spin control rotate this model.
        /// </summary>
        private void OnModelLoadComplete(GameObject go)
        {
            go.transform.parent = modelContianer.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            role.GoCloth.GetComponent<BoxCollider>().enabled = false;

            spin.target = go.transform;
        }

        private void OnExpelClick(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqKickPlayer(info.id);
        }

        /// <summary>
        /// Also resets roleID, unlike SetNone.
        /// </summary>
        public void Dispose()
        {
            if(role != null)
            {
                role.Dispose();
                role = null;
                roleID = 0;
            }
        }
    }
    
}
