/*
 * Each room-list entry shows either a create-room button or an occupied room's owner name and
 * fight point with a challenge button. Clicks are passed on to PVPPKControl as requests.
 */
using UnityEngine;
using Proto;
using Com.Game.Module;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.module.fight;
using com.game;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.consts;



namespace com.game.module.PVPPK
{
    public class PVPPKRoomListItem : MonoBehaviour
    {
        /// <summary>
        /// Null shows the create-room button. PK shows the state_pk group with the room details.
        /// </summary>
        public enum RoomState
        {
            Null,
            PK
        }

        private GameObject state_pk;
        private Button btn_createRoom;
        private Button btn_challenge;
        private UILabel lab_owner;
        private UILabel lab_fight;

        private RoomState state = RoomState.Null;
        private PCustomDataType.PPkRoom info;

        void Awake()
        {
            state_pk = NGUITools.FindChild(this.gameObject, "state_pk");
            btn_createRoom = NGUITools.FindInChild<Button>(this.gameObject, "btn_createRoom");
            btn_challenge = NGUITools.FindInChild<Button>(this.gameObject, "state_pk/btn_challenge");
            lab_owner = NGUITools.FindInChild<UILabel>(this.gameObject, "state_pk/lab_owner");
            lab_fight= NGUITools.FindInChild<UILabel>(this.gameObject, "state_pk/lab_fight");

            btn_createRoom.onClick = OnCreateRoom;
            btn_challenge.onClick = OnChallenge;
        }

        /// <summary>
        /// Keeps the room so that a later challenge click can send its id, then switches to the PK
        /// layout.
        /// </summary>
        public void SetInfo(PCustomDataType.PPkRoom info)
        {
            this.info = info;
            SetState(RoomState.PK);


            // Both labels use ColorConst.Attr_Format with a localized prefix followed by the
            // value.
            lab_owner.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomListItem_100"), info.name);
            lab_fight.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomListItem_200"), info.fightPoint);
        }

        /// <summary>
        /// Only toggles visibility. The stored room info is kept as it is.
        /// </summary>
        public void SetState(RoomState state)
        {
            this.state = state;
            if (state == RoomState.Null)
            {
                btn_createRoom.SetActive(true);
                state_pk.SetActive(false);
            }
            else
            {
                btn_createRoom.SetActive(false);
                state_pk.SetActive(true);
            }
        }

        private void OnCreateRoom(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqCreateRoom();
        }

        private void OnChallenge(GameObject go)
        {
            // A challenge click is ignored until SetInfo has provided a room.
            if(info != null)
            {
                Singleton<PVPPKControl>.Instance.ReqJoinRoom(info.id);
            }
  
        }
    }
}
