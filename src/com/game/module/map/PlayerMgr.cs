using System.Collections.Generic;
using com.game.module.hud;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The other players of the map (and the followers that walk behind a player for a while):
    /// adding one puts its display on the map through AppMap, removing it takes it off.
    /// </summary>
    public class PlayerMgr
    {
        public static PlayerMgr instance = new PlayerMgr();

        private readonly Dictionary<ulong, PlayerVo> _players = new Dictionary<ulong, PlayerVo>();

        /// <summary>Puts a player on the map; one already there under that id is replaced.</summary>
        public PlayerDisplay addPlayer(PlayerVo vo)
        {
            if (_players.ContainsKey(vo.Id))
            {
                removePlayer(vo.Id);
            }
            _players[vo.Id] = vo;
            System.Action<com.u3d.bases.display.BaseDisplay> loaded = vo.ModelLoadCallBack;
            vo.ModelLoadCallBack = display =>
            {
                InitPlayerHud(display as PlayerDisplay);
                if (loaded != null)
                {
                    loaded(display);
                }
            };
            return DisplayCreater.CreatePlayer(vo);
        }

        /// <summary>Takes a player off the map; with keepVo its data stays known.</summary>
        public void removePlayer(ulong id, bool keepVo = false, bool dispose = true)
        {
            if (!keepVo)
            {
                _players.Remove(id);
            }
            PlayerDisplay display = AppMap.Instance.GetPlayer(id.ToString());
            if (display != null && display != AppMap.Instance.me)
            {
                AppMap.Instance.remove(display, dispose);
            }
        }

        public PlayerVo getPlayer(ulong id)
        {
            PlayerVo vo;
            _players.TryGetValue(id, out vo);
            return vo;
        }

        /// <summary>Any one player of the map (an opponent where there is one), or null.</summary>
        public PlayerVo getOnePlayer()
        {
            // Those standing on the map: the ones of an earlier map are still known here.
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                if (player != AppMap.Instance.me)
                {
                    return player.GetMeVoByType<PlayerVo>();
                }
            }
            return null;
        }

        public FollowDisplay addFollow(PlayerVo vo)
        {
            return DisplayCreater.CreateFollow(vo);
        }

        /// <summary>A follower's time is over: it leaves the map.</summary>
        public void removeFollow(ulong id, ulong masterId)
        {
            FollowDisplay display = AppMap.Instance.GetFollow(id.ToString());
            if (display != null && display.GetMeVoByType<PlayerVo>().followMasterId == masterId)
            {
                AppMap.Instance.remove(display);
            }
        }

        /// <summary>Every player's guard is shown or hidden as the guard setting now says.</summary>
        public void ChangeAllPlayerGuardVisible()
        {
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                if (player != AppMap.Instance.me)
                {
                    player.GetVo().DataUpdate(50002);
                }
            }
        }

        /// <summary>Puts a player's name and titles over its head once its model is there.</summary>
        public static void InitPlayerHud(PlayerDisplay player)
        {
            if (player == null || player.Controller == null)
            {
                return;
            }
            GameObject name = player.InitNameObj();
            if (name == null)
            {
                return;
            }
            player.Controller.GoName = HudView.Instance.AddItem(player.GetVo().Name, name.transform, HudView.Type.Text, 18, Vector3.zero);
            player.GoTitle = HudView.Instance.AddTitleUI(name);
            PlayerVo vo = player.GetMeVoByType<PlayerVo>();
            if (vo != null)
            {
                player.SetTitleId(vo.titleList);
            }
        }
    }
}
