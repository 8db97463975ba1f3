/*
 * A plain record with no logic. reward, final_reward and bet_lose_reward are two-level jagged
 * arrays, and the mail fields are uint.
 */
namespace com.game.data
{
    public class SysJobDuelFinalVo
    {
        public uint unikey;
        public uint section;
        public uint pk_type;
        public uint[][] reward;
        public uint[][] final_reward;
        public uint mail;
        public uint final_mail;
        public uint bet_win_mail;
        public uint[][] bet_lose_reward;
        public uint bet_lose_mail;
    }
}
