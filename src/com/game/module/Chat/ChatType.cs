namespace Com.Game.Module.Chat
{
    public enum ChatType : byte
    {
        /// <summary>
        /// Numbers are not in order here: LaBa is 5 and SiLiao 7.
        /// </summary>
        World = 1, //GM  #世界聊天
        TeamSiLiao = 2, //GM  &队伍和私聊
        Guild= 3, //GM  ～家族聊天
        Team = 4,  //GM  &队伍聊天
        SiLiao = 7,   //GM &私聊
        LaBa = 5, //GM \[$1$]#喇叭聊天
        System = 8,

        RedPacketReplay = 21,//红包回复
    }
    
	
}
