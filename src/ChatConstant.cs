/*
 * Holds two groups of string constants and has no behaviour of its own: placeholder tags wrapped
 * in dollar signs, and plain link tag names without the dollar wrapping.
 */
using System;

public class ChatConstant
{
    public const String intTag = "$int$";
    public const String stringTag = "$string$";
    public const String helpTag = "$help$";
    public const String roleTag = "$role$";
    public const string goodsTag = "$goods$";
    /// <summary>
    /// The field name and its value differ here, so code that matches on the text must use
    /// "$goods_num$", not the field name.
    /// </summary>
    public const string goodsListTag = "$goods_num$";
    public const string monsterTag = "$mon$";
    public const string polishTag = "$polish$";
    public const string colorTag = "$color$";
    public const string findPathTag = "$findPath$";
    public const string treasureTag = "$treasure$";
    public const string soulhelpTag = "$SoulHelp$";
    /// <summary>
    /// This field alone breaks the Tag suffix naming pattern of the group above; callers reference
    /// it as skill.
    /// </summary>
    public const string skill = "$skill$"; //技能tag

    /// <summary>
    /// Two of these values equal their own constant names, the convoy help and red packet replay
    /// tags, unlike the rest.
    /// </summary>
    public const string LINK_TAG_HELP = "ResHelp";
    public const string LINK_TAG_ROLE = "roleName";
    public const string LINK_TAG_SILK_ROAD = "silk_roads";
    public const string LINK_TAG_GUILD_HIRING = "guild_hiring";
    public const string LINK_TAG_LOVE_VIEW = "love_view";
    public const string LINK_TAG_FINDPATH = "findPath";
    public const string LINK_TAG_CONVOY_HELP = "LINK_TAG_CONVOY_HELP";
    public const string LINK_TAG_SOUL_HELP = "SoulHelp";
    public const string LINK_TAG_PKINVITE = "pk_invite";
    public const string LINK_TAG_EQUIPT = "showEquipt";
    public const string LINK_TAG_ITEM = "SHOWITEM";
    public const string LINK_TAG_RED_PACKET_REPLAY = "LINK_TAG_RED_PACKET_REPLAY";

}
