using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.LocalVar;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// The player's settings (picture quality, sound levels, what the screen shows, voice channels,
    /// automatic revive), kept per player in the local store by SaveSystemSettingToLocal and read
    /// back by ReadSystemSettingFromLocal. Quality values are chosen here: good 1, bad 2, filter 3.
    /// </summary>
    public class SystemSettingMode : BaseMode<SystemSettingMode>
    {
        public const int GAME_QUALITY_GOOD = 1;
        public const int GAME_QUALITY_BAD = 2;
        public const int GAME_QUALITY_FILTER = 3;

        public int GameQuality = GAME_QUALITY_GOOD;
        public int EffectVolumn = 70;
        public int SceneVolumn = 50;
        public bool TitleOpen = true;
        public bool HidePlayer;
        public bool HideMainViewChat;
        public bool AutoRevive;
        public bool WorldVoice = true;
        public bool GuildVoice = true;
        public bool TeamVoice = true;
        public bool PrivateVoice = true;

        public readonly int UPDATE_MY_INSTANCE = 1;

        /// <summary>The line (instance) of its map that the hero is on, and the lines of that map.</summary>
        public uint My_instance;
        public List<uint> MyMap_instance = new List<uint>();

        /// <summary>The number the line id is shown with: its place in MyMap_instance from 1 (0: not listed).</summary>
        public int getListNum(uint id)
        {
            return MyMap_instance.IndexOf(id) + 1;
        }

        /// <summary>
        /// The protocol has no request for the lines, so the views are refreshed with the lines held.
        /// </summary>
        public void RequestMy_instance()
        {
            DataUpdate(UPDATE_MY_INSTANCE);
        }

        /// <summary>Moves to the line id of the map (no request for it either: the line chosen is kept).</summary>
        public void RequestMyMap_instance(uint id)
        {
            My_instance = id;
            DataUpdate(UPDATE_MY_INSTANCE);
        }

        /// <summary>Other players are hidden in the map when the player chose to hide them.</summary>
        public bool HidePlayerInMap
        {
            get { return HidePlayer; }
        }

        public void SaveSystemSettingToLocal()
        {
            LocalVarManager.SetInt("Setting_Quality", GameQuality);
            LocalVarManager.SetInt("Setting_Effect", EffectVolumn);
            LocalVarManager.SetInt("Setting_Scene", SceneVolumn);
            LocalVarManager.SetInt("Setting_Flags", (TitleOpen ? 1 : 0) | (HidePlayer ? 2 : 0) | (HideMainViewChat ? 4 : 0) | (AutoRevive ? 8 : 0)
                | (WorldVoice ? 16 : 0) | (GuildVoice ? 32 : 0) | (TeamVoice ? 64 : 0) | (PrivateVoice ? 128 : 0));
        }

        /// <summary>Reads what SaveSystemSettingToLocal stored; a value never stored keeps its default.</summary>
        public void ReadSystemSettingFromLocal()
        {
            GameQuality = LocalVarManager.GetInt("Setting_Quality", GameQuality);
            EffectVolumn = LocalVarManager.GetInt("Setting_Effect", EffectVolumn);
            SceneVolumn = LocalVarManager.GetInt("Setting_Scene", SceneVolumn);
            int flags = LocalVarManager.GetInt("Setting_Flags", -1);
            if (flags < 0)
            {
                return;
            }
            TitleOpen = (flags & 1) != 0;
            HidePlayer = (flags & 2) != 0;
            HideMainViewChat = (flags & 4) != 0;
            AutoRevive = (flags & 8) != 0;
            WorldVoice = (flags & 16) != 0;
            GuildVoice = (flags & 32) != 0;
            TeamVoice = (flags & 64) != 0;
            PrivateVoice = (flags & 128) != 0;
        }
    }
}
