/*
 * Pairs a role id with a name, both set only by the constructor.
 */
namespace com.game.module.Love
{
    public class LoveReqVO
    {
        public ulong roleId;
        public string name;
        public LoveReqVO(ulong roleId, string name)
        {
            this.roleId = roleId;
            this.name = name;
        }
    }
}
