/*
 * Wraps a single monster id in a class.
 */
using com.game.vo;

namespace com.game.vo
{
    public class MonsterParamStruct
    {
        public uint MonsterId;
    }
}
