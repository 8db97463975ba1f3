namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// 符石小类型
    /// </summary>
    public enum RuneSubType:byte
    {
        /// <summary>
        /// Real subtypes lie between the bounds, from 1 to 15.
        /// </summary>
        MinFlag=0,
        // 金克木
		gold_atack =1,
		//木克土
		wood_atack = 2,
		//水克火
		water_atack = 3,
		//火克金
		fire_atack = 4,
		//土克水
		earth_atack = 5,
		//金防
		gold_def = 6,
		//木防
		wood_def = 7,
		//水防
		water_def = 8,
		//火防
		fire_def = 9,
		//土防
		earth_def = 10,
		//金效
		gold_effect = 11,
		//木效
		wood_effect = 12,
		//水效
		water_effect = 13,
		//火效
		fire_effect = 14,
		//土效
		earth_effect = 15,
        /// <summary>
        /// Each element repeats every five values: fire is 4, 9, 14.
        /// </summary>
        MaxFlag=16,
        
    }
}
