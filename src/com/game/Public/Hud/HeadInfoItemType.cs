namespace com.game.Public.Hud
{
    /// <summary>
    /// Only TypeNormal has an explicit value; the rest count up from 0, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum HeadInfoItemType
    {
        TypeNormal              = 0, //普通类型的
        TypePetTalentHp,             //宠物的天赋血量不足了（战斗中）
        TypePetTalentMp,             //宠物的天赋魔法不足
        TypePetTalentUnbeatable,     //宠物无敌

		MonsterAddAttr,              //无视防御
		MonsterReduAttr,             //降低命中

		MonsterCrit,                 //暴击伤害
		Attr,                        //属性加成伤害
		HP,                          //吸血伤害
		Crit,                        //暴击吸收
		Elem,                        //五行伤害
		Shield,
		Miss,
		MP,
		Exp,
        Gold,
		Thorns,
    }
}
