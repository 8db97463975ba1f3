/*
 * Reward row for one id, with the goods reward kept as text.
 */
using UnityEngine;

namespace com.game.data
{
	/**
	 * 类描述 ： 挑战神坛奖励
	 */
    public class SysChallengeGodReward
    {
        public uint unikey;
        public int id;
        public string goods_reward;


    }
}
