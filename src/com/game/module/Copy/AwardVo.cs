/*
 * Holds the results of one dungeon clear, as filled in by AwardMode.UpdateAwardData. Only
 * firstRewardList starts non-null; the other lists are assigned from the server message.
 */
using PCustomDataType;
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
    public class AwardVo
    {
        public uint copyId;
        public byte grade;
        public uint time;
        public uint exp;
        public int trump_exp;
        public uint gold;
        public int soul;
        public bool canDraw;
        /// <summary>
        /// Zero whenever canDraw is false.
        /// </summary>
        public int canDrawCount;
        public bool isFirstPass;
        public bool isFirstThreeStarPass;
        public List<PDrawReward> cardList;
        public List<PDrawReward> dropList;
        public List<PDrawReward> firstRewardList = new List<PDrawReward>();
  
        public AwardVo()
        {
        }
    }
}
