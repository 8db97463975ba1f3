namespace com.game.vo
{
    public class Hatred
    {
        /// <summary>
        /// 0玩家1NPC
        /// </summary>
        public int type;

        /// <summary>
        /// 仇恨者的ID
        /// </summary>
        public ulong id;

        /// <summary>
        /// 仇恨值
        /// </summary>
        public ulong value;
    }
}
