/*
 * Byte-valued small chat view kinds; mainView is 0, the default.
 */
using UnityEngine;

namespace Com.Game.Module.Chat
{
    public enum ChatSmallViewType:byte
    {
        mainView=0,//主界面
        guildWar=1,//帮战
    }
}
