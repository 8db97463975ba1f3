/*
 * Holds the table of command codes as public string constants, one per command, grouped into
 * feature areas by the summary comment before each group. Each name carries two numbers, a group
 * number and a sub-number, and its value is the decimal text of group × 256 + sub-number, so the
 * group sits in the high byte and the sub-number in the low byte. Nothing here runs or holds
 * state; the constants are values for other code to refer to by name. The order of declarations
 * has no effect, and the group numbers rise from 1 to 114 but not by ones.
 */
using UnityEngine;

namespace com.game.cmd {
	/// <summary>
	/// Every member is a public const string, so the compiler copies the text into each place that
	/// names it. Code in another assembly keeps the old text until it is rebuilt, so a changed
	/// value should be followed by rebuilding everything that uses it. Because the values are
	/// compile-time constants they can be used as case labels in a switch over a string. The class
	/// is not static, but an instance would have nothing to hold.
	/// </summary>
	public class CMD {
		 /// <summary>
 /// 系统信息
 /// </summary>
public const string CMD_1_0 = "256";  
 /// <summary>
 /// Group 1 starts at 1 × 256 = 256, so CMD_1_0 is exactly the group base and this entry is 256 + 1
 /// = 257. The values are strings, so they match as text: "257" and "0257" differ under ordinary
 /// string comparison, and the decimal text never carries leading zeros or padding.
 /// </summary>
 public const string CMD_1_1 = "257";  
 public const string CMD_1_2 = "258";  
 public const string CMD_1_3 = "259";  
 public const string CMD_1_4 = "260";  
 public const string CMD_1_5 = "261";  
 public const string CMD_1_6 = "262";  
 public const string CMD_1_7 = "263";  
 public const string CMD_1_8 = "264";  
 public const string CMD_1_9 = "265";  
 public const string CMD_1_10 = "266";  
 public const string CMD_1_11 = "267";  
 /// <summary>
 /// The sub-numbers jump from 11 to 20 here, and the value jumps by the same amount, 267 to 276,
 /// because each value is computed from its own sub-number and not from its place in the list.
 /// Adding a constant between two others therefore never shifts the values of the entries after it.
 /// </summary>
 public const string CMD_1_20 = "276";  //游戏服务器数据
 public const string CMD_1_21 = "277";  //游戏服务器信息
 /// <summary>
 /// 256 + 30 = 286, the highest value in group 1; anything from 256 up to 511 belongs to this
 /// group's block.
 /// </summary>
 public const string CMD_1_30 = "286";  
 

/// <summary>
/// 登录模块
/// </summary>
 public const string CMD_3_1 = "769";  
 /// <summary>
 /// Group 3 starts at 3 × 256 = 768, so CMD_3_2 is 768 + 2 = 770. The jump from group 1's last
 /// value, 286, to 769 is just the next group's base plus one. A sub-number must stay at or below
 /// 255 to keep a value inside its own block: a sub-number of 256 here would give 1024, the same
 /// text as a CMD_4_0 would have.
 /// </summary>
 public const string CMD_3_2 = "770";  //登录成功
 public const string CMD_3_3 = "771";  
 public const string CMD_3_4 = "772";  
 public const string CMD_3_5 = "773";  
 public const string CMD_3_6 = "774";  
 public const string CMD_3_7 = "775";  
 public const string CMD_3_8 = "776";  
 public const string CMD_3_10 = "778";  
 public const string CMD_3_11 = "779";  
 public const string CMD_3_20 = "788";  
 public const string CMD_3_30 = "798";  
 public const string CMD_3_38 = "806";  
 public const string CMD_3_39 = "807";  
 public const string CMD_3_40 = "808";  
 public const string CMD_3_41 = "809";  
 public const string CMD_3_42 = "810";  
 public const string CMD_3_43 = "811";  
 /// <summary>
 /// The sub-numbers go 43 then 50, giving 811 then 818; each constant's value still equals 768 plus
 /// the number after the second underscore.
 /// </summary>
 public const string CMD_3_50 = "818";  
 public const string CMD_3_51 = "819";  
 public const string CMD_3_52 = "820";  
 public const string CMD_3_53 = "821";  
 public const string CMD_3_54 = "822";  

/// <summary>
/// 角色模块
/// </summary>
 public const string CMD_4_1 = "1025";  
 /// <summary>
 /// Group 4 starts at 4 × 256 = 1024, so CMD_4_2 is 1026. Further down the list goes from CMD_4_13
 /// (1037) to CMD_4_15 (1039) and from CMD_4_28 (1052) to CMD_4_30 (1054); the values skip the same
 /// way the names do.
 /// </summary>
 public const string CMD_4_2 = "1026";  
 public const string CMD_4_3 = "1027";  
 public const string CMD_4_4 = "1028";  
 public const string CMD_4_5 = "1029";  
 public const string CMD_4_6 = "1030";  
 public const string CMD_4_7 = "1031";  
 public const string CMD_4_8 = "1032";  
 public const string CMD_4_9 = "1033";  
 public const string CMD_4_10 = "1034";  
 public const string CMD_4_11 = "1035";  
 public const string CMD_4_12 = "1036";  
 public const string CMD_4_13 = "1037";  
 public const string CMD_4_15 = "1039";  
 public const string CMD_4_16 = "1040";  
 public const string CMD_4_17 = "1041";  
 public const string CMD_4_18 = "1042";  
 public const string CMD_4_19 = "1043";  
 public const string CMD_4_20 = "1044";  
 public const string CMD_4_21 = "1045";  
 public const string CMD_4_22 = "1046";  
 public const string CMD_4_23 = "1047";  
 public const string CMD_4_24 = "1048";  
 public const string CMD_4_25 = "1049";  
 public const string CMD_4_26 = "1050";  
 public const string CMD_4_27 = "1051";  
 public const string CMD_4_28 = "1052";  
 public const string CMD_4_30 = "1054";  
 public const string CMD_4_31 = "1055";  
 public const string CMD_4_32 = "1056";  
 public const string CMD_4_33 = "1057";  
 public const string CMD_4_34 = "1058";  
 public const string CMD_4_35 = "1059";  
 public const string CMD_4_36 = "1060";  
 public const string CMD_4_37 = "1061";  
 public const string CMD_4_38 = "1062";  
 public const string CMD_4_39 = "1063";  
 public const string CMD_4_40 = "1064";  
 public const string CMD_4_41 = "1065";  
 public const string CMD_4_42 = "1066";  
 public const string CMD_4_43 = "1067";  
 public const string CMD_4_44 = "1068";  
 public const string CMD_4_45 = "1069";  
 public const string CMD_4_46 = "1070";  

/// <summary>
/// 活动模块
/// </summary>
 public const string CMD_5_1 = "1281";  
 /// <summary>
 /// Group 5 starts at 5 × 256 = 1280, so this entry is 1282 and the group's last entry, CMD_5_36,
 /// is 1280 + 36 = 1316. All of group 5's values fall inside 1280 to 1535.
 /// </summary>
 public const string CMD_5_2 = "1282";  
 public const string CMD_5_3 = "1283";  
 public const string CMD_5_4 = "1284";  
 public const string CMD_5_5 = "1285";  
 public const string CMD_5_6 = "1286";  
 public const string CMD_5_7 = "1287";  
 public const string CMD_5_8 = "1288";  
 public const string CMD_5_9 = "1289";  
 public const string CMD_5_10 = "1290";  
 public const string CMD_5_11 = "1291";  
 public const string CMD_5_12 = "1292";  
 public const string CMD_5_13 = "1293";  
 public const string CMD_5_14 = "1294";  
 public const string CMD_5_15 = "1295";  
 public const string CMD_5_16 = "1296";  
 public const string CMD_5_17 = "1297";  
 public const string CMD_5_18 = "1298";  
 public const string CMD_5_19 = "1299";  
 public const string CMD_5_20 = "1300";  
 public const string CMD_5_21 = "1301";  
 public const string CMD_5_22 = "1302";  
 public const string CMD_5_23 = "1303";  
 public const string CMD_5_24 = "1304";  
 public const string CMD_5_25 = "1305";  
 public const string CMD_5_26 = "1306";  
 public const string CMD_5_27 = "1307";  
 public const string CMD_5_28 = "1308";  
 public const string CMD_5_29 = "1309";  
 public const string CMD_5_30 = "1310";  
 public const string CMD_5_31 = "1311";  
 public const string CMD_5_32 = "1312";  
 public const string CMD_5_33 = "1313";  
 public const string CMD_5_34 = "1314";  
 public const string CMD_5_35 = "1315";  
 public const string CMD_5_36 = "1316";  

/// <summary>
/// 物品模块
/// </summary>
 public const string CMD_6_1 = "1537";  
 /// <summary>
 /// Group 6 starts at 6 × 256 = 1536, so CMD_6_2 is 1538. After CMD_6_17 at 1553 the next entry is
 /// CMD_6_20 at 1556, three higher, matching the three-step jump in the sub-number.
 /// </summary>
 public const string CMD_6_2 = "1538";  
 public const string CMD_6_3 = "1539";  
 public const string CMD_6_4 = "1540";  
 public const string CMD_6_5 = "1541";  
 public const string CMD_6_6 = "1542";  
 public const string CMD_6_7 = "1543";  
 public const string CMD_6_8 = "1544";  
 public const string CMD_6_9 = "1545";  
 public const string CMD_6_10 = "1546";  
 public const string CMD_6_11 = "1547";  
 public const string CMD_6_12 = "1548";  
 public const string CMD_6_13 = "1549";  
 public const string CMD_6_14 = "1550";  
 public const string CMD_6_15 = "1551";  
 public const string CMD_6_16 = "1552";  
 public const string CMD_6_17 = "1553";  
 public const string CMD_6_20 = "1556";  //英雄礼包开启成功
 public const string CMD_6_21 = "1557";  //礼包兑换
 public const string CMD_6_22 = "1558";  
 public const string CMD_6_23 = "1559";  

/// <summary>
/// 钻石模块
/// </summary>
 public const string CMD_7_1 = "1793";  
 /// <summary>
 /// Group 7 starts at 7 × 256 = 1792. CMD_7_14 is 1806 and the next entry, CMD_7_16, is 1808, so
 /// the value is tied to the name's sub-number and not to a running count.
 /// </summary>
 public const string CMD_7_2 = "1794";  
 public const string CMD_7_3 = "1795";  
 public const string CMD_7_4 = "1796";  
 public const string CMD_7_5 = "1797";  
 public const string CMD_7_6 = "1798";  
 public const string CMD_7_7 = "1799";  
 public const string CMD_7_8 = "1800";  
 public const string CMD_7_9 = "1801";  
 public const string CMD_7_10 = "1802";  
 public const string CMD_7_11 = "1803";  
 public const string CMD_7_12 = "1804";  
 public const string CMD_7_13 = "1805";  
 public const string CMD_7_14 = "1806";  
 public const string CMD_7_16 = "1808";  
 public const string CMD_7_17 = "1809";  
 public const string CMD_7_18 = "1810";  
 public const string CMD_7_19 = "1811";  
 public const string CMD_7_20 = "1812";  
 public const string CMD_7_21 = "1813";  

/// <summary>
/// 商店模块
/// </summary>
 public const string CMD_8_1 = "2049";  
 /// <summary>
 /// Group 8 starts at 8 × 256 = 2048, so this entry is 2050. The group runs to CMD_8_58 at 2048 +
 /// 58 = 2106, still far below the next group's base of 2304, with several jumps in its sub-numbers
 /// such as 36 to 40 and 45 to 50.
 /// </summary>
 public const string CMD_8_2 = "2050";  
 public const string CMD_8_3 = "2051";  
 public const string CMD_8_4 = "2052";  
 public const string CMD_8_5 = "2053";  
 public const string CMD_8_6 = "2054";  
 public const string CMD_8_7 = "2055";  
 public const string CMD_8_8 = "2056";  
 public const string CMD_8_9 = "2057";  
 public const string CMD_8_10 = "2058";  
 public const string CMD_8_11 = "2059";  
 public const string CMD_8_12 = "2060";  
 public const string CMD_8_13 = "2061";  
 public const string CMD_8_14 = "2062";  
 public const string CMD_8_15 = "2063";  
 public const string CMD_8_16 = "2064";  
 public const string CMD_8_19 = "2067";  
 public const string CMD_8_20 = "2068";  
 public const string CMD_8_21 = "2069";  
 public const string CMD_8_22 = "2070";  
 public const string CMD_8_23 = "2071";  
 public const string CMD_8_24 = "2072";  
 public const string CMD_8_25 = "2073";  
 public const string CMD_8_26 = "2074";  
 public const string CMD_8_27 = "2075";  
 public const string CMD_8_28 = "2076";  
 public const string CMD_8_29 = "2077";  
 public const string CMD_8_30 = "2078";  
 public const string CMD_8_31 = "2079";  
 public const string CMD_8_32 = "2080";  
 public const string CMD_8_33 = "2081";  
 public const string CMD_8_34 = "2082";  
 public const string CMD_8_35 = "2083";  
 public const string CMD_8_36 = "2084";  
 public const string CMD_8_40 = "2088";  
 public const string CMD_8_41 = "2089";  
 public const string CMD_8_42 = "2090";  
 public const string CMD_8_43 = "2091";  
 public const string CMD_8_44 = "2092";  
 public const string CMD_8_45 = "2093";  
 public const string CMD_8_50 = "2098";  
 public const string CMD_8_51 = "2099";  
 public const string CMD_8_52 = "2100";  
 public const string CMD_8_53 = "2101";  
 public const string CMD_8_54 = "2102";  
 public const string CMD_8_55 = "2103";  
 public const string CMD_8_56 = "2104";  
 public const string CMD_8_57 = "2105";  
 public const string CMD_8_58 = "2106";  

/// <summary>
/// 体力模块
/// </summary>
 public const string CMD_9_1 = "2305";  
 /// <summary>
 /// Group 9 starts at 9 × 256 = 2304; its four entries take 2305 to 2308.
 /// </summary>
 public const string CMD_9_2 = "2306";  
 public const string CMD_9_3 = "2307";  
 public const string CMD_9_4 = "2308";  

/// <summary>
/// 任务
/// </summary>
 public const string CMD_10_1 = "2561";  
 /// <summary>
 /// Group 10 starts at 10 × 256 = 2560. The same summary text appears again before groups 20 and
 /// 28, but those values are 5121 and 7169 for their first entries, so a command is told apart by
 /// its group number and not by the label above it.
 /// </summary>
 public const string CMD_10_2 = "2562";  
 public const string CMD_10_3 = "2563";  
 public const string CMD_10_4 = "2564";  
 public const string CMD_10_5 = "2565";  
 public const string CMD_10_6 = "2566";  
 public const string CMD_10_7 = "2567";  
 public const string CMD_10_8 = "2568";  
 public const string CMD_10_9 = "2569";  
 public const string CMD_10_10 = "2570";  
 public const string CMD_10_11 = "2571";  
 public const string CMD_10_20 = "2580";  
 public const string CMD_10_21 = "2581";  
 public const string CMD_10_22 = "2582";  
 public const string CMD_10_23 = "2583";  
 public const string CMD_10_24 = "2584";  
 public const string CMD_10_25 = "2585";  
 public const string CMD_10_31 = "2591";  
 public const string CMD_10_35 = "2595";  
 public const string CMD_10_36 = "2596";  
 public const string CMD_10_37 = "2597";  
 public const string CMD_10_40 = "2600";  
 public const string CMD_10_50 = "2610";  
 public const string CMD_10_51 = "2611";  
 public const string CMD_10_52 = "2612";  
 public const string CMD_10_53 = "2613";  
 public const string CMD_10_54 = "2614";  
 public const string CMD_10_55 = "2615";  

/// <summary>
/// 碎片
/// </summary>
 public const string CMD_11_1 = "2817";  
 /// <summary>
 /// Group 11 starts at 11 × 256 = 2816; its four entries take 2817 to 2820.
 /// </summary>
 public const string CMD_11_2 = "2818";  
 public const string CMD_11_3 = "2819";  
 public const string CMD_11_4 = "2820";  

/// <summary>
/// 计费点模块
/// </summary>
 public const string CMD_12_1 = "3073";  
 /// <summary>
 /// Group 12 starts at 12 × 256 = 3072. CMD_12_4 is 3076 and the next entry, CMD_12_6, is 3078.
 /// </summary>
 public const string CMD_12_2 = "3074";  
 public const string CMD_12_3 = "3075";  
 public const string CMD_12_4 = "3076";  
 public const string CMD_12_6 = "3078";  
 public const string CMD_12_7 = "3079";  
 public const string CMD_12_8 = "3080";  

/// <summary>
/// 邀请好友
/// </summary>
 public const string CMD_13_2 = "3330";  
 /// <summary>
 /// Group 13 starts at 13 × 256 = 3328, and its first entry is CMD_13_2 at 3330; a group does not
 /// need a zero or one entry for the rest of its values to come out right.
 /// </summary>
 public const string CMD_13_3 = "3331";  
 public const string CMD_13_4 = "3332";  
 public const string CMD_13_5 = "3333";  
 public const string CMD_13_6 = "3334";  
 public const string CMD_13_8 = "3336";  
 public const string CMD_13_9 = "3337";  
 public const string CMD_13_10 = "3338";  
 public const string CMD_13_11 = "3339";  
 public const string CMD_13_12 = "3340";  
 public const string CMD_13_13 = "3341";  
 public const string CMD_13_14 = "3342";  
 public const string CMD_13_15 = "3343";  
 public const string CMD_13_16 = "3344";  
 public const string CMD_13_17 = "3345";  
 public const string CMD_13_18 = "3346";  
 public const string CMD_13_19 = "3347";  
 public const string CMD_13_21 = "3349";  
 public const string CMD_13_22 = "3350";  
 public const string CMD_13_23 = "3351";  
 public const string CMD_13_24 = "3352";  
 public const string CMD_13_25 = "3353";  
 public const string CMD_13_26 = "3354";  
 public const string CMD_13_27 = "3355";  
 public const string CMD_13_28 = "3356";  
 public const string CMD_13_29 = "3357";  

/// <summary>
/// 补给包
/// </summary>
 public const string CMD_14_1 = "3585";  
 /// <summary>
 /// Group 14 starts at 14 × 256 = 3584. It is one of the longest groups, running to CMD_14_66 at
 /// 3584 + 66 = 3650, which still leaves the whole group inside 3584 to 3839.
 /// </summary>
 public const string CMD_14_2 = "3586";  
 public const string CMD_14_3 = "3587";  
 public const string CMD_14_4 = "3588";  
 public const string CMD_14_5 = "3589";  
 public const string CMD_14_6 = "3590";  
 public const string CMD_14_7 = "3591";  
 public const string CMD_14_8 = "3592";  
 public const string CMD_14_9 = "3593";  
 public const string CMD_14_10 = "3594";  
 public const string CMD_14_11 = "3595";  
 public const string CMD_14_12 = "3596";  
 public const string CMD_14_13 = "3597";  
 public const string CMD_14_14 = "3598";  
 public const string CMD_14_15 = "3599";  
 public const string CMD_14_16 = "3600";  
 public const string CMD_14_17 = "3601";  
 public const string CMD_14_18 = "3602";  
 public const string CMD_14_19 = "3603";  
 public const string CMD_14_20 = "3604";  
 public const string CMD_14_21 = "3605";  
 public const string CMD_14_22 = "3606";  
 public const string CMD_14_23 = "3607";  
 public const string CMD_14_24 = "3608";  
 public const string CMD_14_25 = "3609";  
 public const string CMD_14_30 = "3614";  
 public const string CMD_14_31 = "3615";  
 public const string CMD_14_32 = "3616";  
 public const string CMD_14_33 = "3617";  
 public const string CMD_14_34 = "3618";  
 public const string CMD_14_35 = "3619";  
 public const string CMD_14_36 = "3620";  
 public const string CMD_14_40 = "3624";  
 public const string CMD_14_41 = "3625";  
 public const string CMD_14_42 = "3626";  
 public const string CMD_14_43 = "3627";  
 public const string CMD_14_44 = "3628";  
 public const string CMD_14_45 = "3629";  
 public const string CMD_14_46 = "3630";  
 public const string CMD_14_47 = "3631";  
 public const string CMD_14_48 = "3632";  
 public const string CMD_14_49 = "3633";  
 public const string CMD_14_50 = "3634";  
 public const string CMD_14_51 = "3635";  
 public const string CMD_14_52 = "3636";  
 public const string CMD_14_53 = "3637";  
 public const string CMD_14_54 = "3638";  
 public const string CMD_14_55 = "3639";  
 public const string CMD_14_56 = "3640";  
 public const string CMD_14_57 = "3641";  
 public const string CMD_14_58 = "3642";  
 public const string CMD_14_59 = "3643";  
 public const string CMD_14_60 = "3644";  
 public const string CMD_14_61 = "3645";  
 public const string CMD_14_62 = "3646";  
 public const string CMD_14_63 = "3647";  
 public const string CMD_14_64 = "3648";  
 public const string CMD_14_65 = "3649";  
 public const string CMD_14_66 = "3650";  

/// <summary>
/// 基金
/// </summary>
 public const string CMD_15_1 = "3841";  
 /// <summary>
 /// Group 15 starts at 15 × 256 = 3840; its five entries take 3841 to 3845.
 /// </summary>
 public const string CMD_15_2 = "3842";  
 public const string CMD_15_3 = "3843";  
 public const string CMD_15_4 = "3844";  
 public const string CMD_15_5 = "3845";  

/// <summary>
/// 活动（限时折扣）
/// </summary>
 public const string CMD_16_1 = "4097";  
 /// <summary>
 /// Group 16 starts at 16 × 256 = 4096, so its two entries are 4097 and 4098. Groups 17 and 18 have
 /// no entries, so the next value, 4864, belongs to group 19.
 /// </summary>
 public const string CMD_16_2 = "4098";  

/// <summary>
/// 月卡
/// </summary>
 public const string CMD_19_0 = "4864";  
 /// <summary>
 /// Group 19 starts at 19 × 256 = 4864, which is the value of CMD_19_0 itself. The same summary
 /// text appears again before group 48, whose entries start at 12289, so the two sets of values
 /// never overlap.
 /// </summary>
 public const string CMD_19_1 = "4865";  
 public const string CMD_19_2 = "4866";  
 public const string CMD_19_3 = "4867";  
 public const string CMD_19_4 = "4868";  
 public const string CMD_19_5 = "4869";  
 public const string CMD_19_6 = "4870";  
 public const string CMD_19_7 = "4871";  
 public const string CMD_19_8 = "4872";  
 public const string CMD_19_9 = "4873";  
 public const string CMD_19_10 = "4874";  
 public const string CMD_19_11 = "4875";  
 public const string CMD_19_12 = "4876";  

/// <summary>
/// 任务
/// </summary>
 public const string CMD_20_1 = "5121";  
 /// <summary>
 /// Group 20 starts at 20 × 256 = 5120, so CMD_20_1 is 5121 and this entry is 5122.
 /// </summary>
 public const string CMD_20_2 = "5122";  

/// <summary>
/// 机器人
/// </summary>
 public const string CMD_21_1 = "5377";  
 /// <summary>
 /// Group 21 starts at 21 × 256 = 5376; its ten entries take 5377 to 5386.
 /// </summary>
 public const string CMD_21_2 = "5378";  
 public const string CMD_21_3 = "5379";  
 public const string CMD_21_4 = "5380";  
 public const string CMD_21_5 = "5381";  
 public const string CMD_21_6 = "5382";  
 public const string CMD_21_7 = "5383";  
 public const string CMD_21_8 = "5384";  
 public const string CMD_21_9 = "5385";  
 public const string CMD_21_10 = "5386";  

/// <summary>
/// 联盟
/// </summary>
 public const string CMD_22_1 = "5633";  
 /// <summary>
 /// Group 22 starts at 22 × 256 = 5632; its seven entries take 5633 to 5639. The next group is 24,
 /// whose base is 6144.
 /// </summary>
 public const string CMD_22_2 = "5634";  
 public const string CMD_22_3 = "5635";  
 public const string CMD_22_4 = "5636";  
 public const string CMD_22_5 = "5637";  
 public const string CMD_22_6 = "5638";  
 public const string CMD_22_7 = "5639";  

/// <summary>
/// 抽卡
/// </summary>
 public const string CMD_24_1 = "6145";  
 public const string CMD_24_2 = "6146";  

/// <summary>
/// VIP模块
/// </summary>
 public const string CMD_25_0 = "6400";  
 /// <summary>
 /// Group 25 starts at 25 × 256 = 6400, the value of CMD_25_0; the other four entries add 1 to 4.
 /// </summary>
 public const string CMD_25_1 = "6401";  
 public const string CMD_25_2 = "6402";  
 public const string CMD_25_3 = "6403";  
 public const string CMD_25_4 = "6404";  

/// <summary>
/// 世界BOSS
/// </summary>
 public const string CMD_26_0 = "6656";  
 /// <summary>
 /// Group 26 starts at 26 × 256 = 6656. CMD_26_16 is 6672 and the next entry, CMD_26_18, is 6674,
 /// two higher.
 /// </summary>
 public const string CMD_26_1 = "6657";  
 public const string CMD_26_2 = "6658";  
 public const string CMD_26_3 = "6659";  
 public const string CMD_26_4 = "6660";  
 public const string CMD_26_5 = "6661";  
 public const string CMD_26_6 = "6662";  
 public const string CMD_26_7 = "6663";  
 public const string CMD_26_8 = "6664";  
 public const string CMD_26_9 = "6665";  
 public const string CMD_26_10 = "6666";  
 public const string CMD_26_11 = "6667";  
 public const string CMD_26_12 = "6668";  
 public const string CMD_26_13 = "6669";  
 public const string CMD_26_14 = "6670";  
 public const string CMD_26_15 = "6671";  
 public const string CMD_26_16 = "6672";  
 public const string CMD_26_18 = "6674";  
 public const string CMD_26_19 = "6675";  
 public const string CMD_26_20 = "6676";  
 public const string CMD_26_21 = "6677";  
 public const string CMD_26_22 = "6678";  
 public const string CMD_26_23 = "6679";  
 public const string CMD_26_24 = "6680";  
 public const string CMD_26_25 = "6681";  
 public const string CMD_26_26 = "6682";  

/// <summary>
/// 训练所
/// </summary>
 public const string CMD_27_0 = "6912";  //领取奖励
 /// <summary>
 /// Group 27 starts at 27 × 256 = 6912, which CMD_27_0 equals. Group 29 carries the same summary
 /// text but starts at 7424, so the two groups share a label and nothing else.
 /// </summary>
 public const string CMD_27_1 = "6913";  
 public const string CMD_27_2 = "6914";  
 

/// <summary>
/// 任务
/// </summary>
 public const string CMD_28_1 = "7169";  

/// <summary>
/// 训练所
/// </summary>
 public const string CMD_29_0 = "7424";  //领取奖励
 /// <summary>
 /// Group 29 starts at 29 × 256 = 7424, equal to CMD_29_0. The group runs to CMD_29_61 at 7424 + 61
 /// = 7485, with jumps from 17 to 20 and from 20 to 30 that the values follow.
 /// </summary>
 public const string CMD_29_1 = "7425";  
 public const string CMD_29_2 = "7426";  
 public const string CMD_29_3 = "7427";  
 public const string CMD_29_4 = "7428";  
 public const string CMD_29_5 = "7429";  
 public const string CMD_29_6 = "7430";  
 public const string CMD_29_7 = "7431";  
 public const string CMD_29_8 = "7432";  
 public const string CMD_29_9 = "7433";  
 public const string CMD_29_10 = "7434";  
 public const string CMD_29_11 = "7435";  
 public const string CMD_29_12 = "7436";  
 public const string CMD_29_13 = "7437";  
 public const string CMD_29_14 = "7438";  
 public const string CMD_29_15 = "7439";  
 public const string CMD_29_16 = "7440";  
 public const string CMD_29_17 = "7441";  
 public const string CMD_29_20 = "7444";  
 public const string CMD_29_30 = "7454";  
 public const string CMD_29_31 = "7455";  
 public const string CMD_29_32 = "7456";  
 public const string CMD_29_33 = "7457";  
 public const string CMD_29_34 = "7458";  
 public const string CMD_29_35 = "7459";  
 public const string CMD_29_36 = "7460";  
 public const string CMD_29_37 = "7461";  
 public const string CMD_29_38 = "7462";  
 public const string CMD_29_39 = "7463";  
 public const string CMD_29_40 = "7464";  
 public const string CMD_29_41 = "7465";  
 public const string CMD_29_42 = "7466";  
 public const string CMD_29_43 = "7467";  
 public const string CMD_29_44 = "7468";  
 public const string CMD_29_45 = "7469";  
 public const string CMD_29_46 = "7470";  
 public const string CMD_29_47 = "7471";  
 public const string CMD_29_48 = "7472";  
 public const string CMD_29_49 = "7473";  
 public const string CMD_29_50 = "7474";  
 public const string CMD_29_51 = "7475";  
 public const string CMD_29_52 = "7476";  
 public const string CMD_29_53 = "7477";  
 public const string CMD_29_54 = "7478";  
 public const string CMD_29_55 = "7479";  
 public const string CMD_29_56 = "7480";  
 public const string CMD_29_57 = "7481";  
 public const string CMD_29_58 = "7482";  
 public const string CMD_29_59 = "7483";  
 public const string CMD_29_60 = "7484";  
 public const string CMD_29_61 = "7485";  

/// <summary>
/// 签到
/// </summary>
 public const string CMD_31_1 = "7937";  
 /// <summary>
 /// Group 31 starts at 31 × 256 = 7936, so this entry is 7938. Its last entry, CMD_31_66, is 8002;
 /// passing 8000 is not a boundary, because the group's block runs up to 8191.
 /// </summary>
 public const string CMD_31_2 = "7938";  
 public const string CMD_31_3 = "7939";  
 public const string CMD_31_4 = "7940";  
 public const string CMD_31_5 = "7941";  
 public const string CMD_31_6 = "7942";  
 public const string CMD_31_7 = "7943";  
 public const string CMD_31_8 = "7944";  
 public const string CMD_31_9 = "7945";  
 public const string CMD_31_10 = "7946";  
 public const string CMD_31_11 = "7947";  
 public const string CMD_31_12 = "7948";  
 public const string CMD_31_13 = "7949";  //登录签到
 public const string CMD_31_14 = "7950";  
 public const string CMD_31_15 = "7951";  //补签
 public const string CMD_31_17 = "7953";  
 public const string CMD_31_20 = "7956";  
 public const string CMD_31_21 = "7957";  //领取累积
 public const string CMD_31_22 = "7958";  
 public const string CMD_31_27 = "7963";  
 public const string CMD_31_28 = "7964";  
 public const string CMD_31_29 = "7965";  
 public const string CMD_31_30 = "7966";  
 public const string CMD_31_31 = "7967";  
 public const string CMD_31_32 = "7968";  
 public const string CMD_31_33 = "7969";  
 public const string CMD_31_36 = "7972";  
 public const string CMD_31_37 = "7973";  
 public const string CMD_31_38 = "7974";  
 public const string CMD_31_39 = "7975";  
 public const string CMD_31_40 = "7976";  
 public const string CMD_31_41 = "7977";  
 public const string CMD_31_42 = "7978";  
 public const string CMD_31_44 = "7980";  
 public const string CMD_31_45 = "7981";  
 public const string CMD_31_46 = "7982";  
 public const string CMD_31_47 = "7983";  
 public const string CMD_31_48 = "7984";  
 public const string CMD_31_49 = "7985";  
 public const string CMD_31_50 = "7986";  
 public const string CMD_31_51 = "7987";  
 public const string CMD_31_52 = "7988";  
 public const string CMD_31_53 = "7989";  
 public const string CMD_31_54 = "7990";  
 public const string CMD_31_55 = "7991";  
 public const string CMD_31_56 = "7992";  
 public const string CMD_31_57 = "7993";  
 public const string CMD_31_58 = "7994";  
 public const string CMD_31_59 = "7995";  
 public const string CMD_31_60 = "7996";  
 public const string CMD_31_61 = "7997";  
 public const string CMD_31_62 = "7998";  
 public const string CMD_31_63 = "7999";  
 public const string CMD_31_64 = "8000";  
 public const string CMD_31_65 = "8001";  
 public const string CMD_31_66 = "8002";  

/// <summary>
/// 推送
/// </summary>
 public const string CMD_32_1 = "8193";  
 /// <summary>
 /// Group 32 starts at 32 × 256 = 8192, so its two entries are 8193 and 8194.
 /// </summary>
 public const string CMD_32_2 = "8194";  

/// <summary>
/// 抽奖
/// </summary>
 public const string CMD_33_1 = "8449";  
 public const string CMD_33_2 = "8450";  
 public const string CMD_33_3 = "8451";  
 public const string CMD_33_4 = "8452";  
 public const string CMD_33_5 = "8453";  
 public const string CMD_33_6 = "8454";  
 public const string CMD_33_7 = "8455";  
 public const string CMD_33_8 = "8456";  

/// <summary>
/// 累计充值
/// </summary>
 public const string CMD_34_1 = "8705";  //领取奖励
 /// <summary>
 /// Group 34 starts at 34 × 256 = 8704, so CMD_34_1 is 8705 and this entry is 8706.
 /// </summary>
 public const string CMD_34_2 = "8706";  

/// <summary>
/// 外裔
/// </summary>
 public const string CMD_35_1 = "8961";  
 public const string CMD_35_2 = "8962";  
 public const string CMD_35_4 = "8964";  
 public const string CMD_35_5 = "8965";  
 public const string CMD_35_6 = "8966";  //钻石兑换
 public const string CMD_35_7 = "8967";  

/// <summary>
/// 躲避
/// </summary>
 public const string CMD_36_1 = "9217";  
 /// <summary>
 /// Group 36 starts at 36 × 256 = 9216. CMD_36_7 at 9223 is followed by CMD_36_9 at 9225.
 /// </summary>
 public const string CMD_36_2 = "9218";  
 public const string CMD_36_4 = "9220";  
 public const string CMD_36_5 = "9221";  
 public const string CMD_36_6 = "9222";  
 public const string CMD_36_7 = "9223";  
 public const string CMD_36_9 = "9225";  
 public const string CMD_36_10 = "9226";  
 public const string CMD_36_11 = "9227";  
 public const string CMD_36_12 = "9228";  
 public const string CMD_36_13 = "9229";  
 public const string CMD_36_14 = "9230";  
 public const string CMD_36_15 = "9231";  
 public const string CMD_36_16 = "9232";  

/// <summary>
/// 每日任务
/// </summary>
 public const string CMD_37_1 = "9473";  
 public const string CMD_37_2 = "9474";  
 public const string CMD_37_3 = "9475";  
 public const string CMD_37_10 = "9482";  
 public const string CMD_37_11 = "9483";  
 public const string CMD_37_12 = "9484";  

/// <summary>
/// 竞技场
/// </summary>
 public const string CMD_38_1 = "9729";  
 /// <summary>
 /// Group 38 starts at 38 × 256 = 9728. Group 49 has the same summary text but starts at 12544, so
 /// code that tells the two apart must go by the value, not the label.
 /// </summary>
 public const string CMD_38_2 = "9730";  
 public const string CMD_38_3 = "9731";  
 public const string CMD_38_4 = "9732";  
 public const string CMD_38_5 = "9733";  
 public const string CMD_38_6 = "9734";  
 public const string CMD_38_7 = "9735";  
 public const string CMD_38_8 = "9736";  
 public const string CMD_38_13 = "9741";  
 public const string CMD_38_14 = "9742";  
 public const string CMD_38_17 = "9745";  
 public const string CMD_38_18 = "9746";  
 public const string CMD_38_19 = "9747";  
 public const string CMD_38_20 = "9748";  
 public const string CMD_38_21 = "9749";  
 public const string CMD_38_22 = "9750";  
 public const string CMD_38_23 = "9751";  
 public const string CMD_38_24 = "9752";  
 public const string CMD_38_25 = "9753";  
 public const string CMD_38_26 = "9754";  
 public const string CMD_38_27 = "9755";  
 public const string CMD_38_28 = "9756";  
 public const string CMD_38_29 = "9757";  
 public const string CMD_38_30 = "9758";  
 public const string CMD_38_31 = "9759";  
 public const string CMD_38_32 = "9760";  
 public const string CMD_38_33 = "9761";  
 public const string CMD_38_34 = "9762";  
 public const string CMD_38_35 = "9763";  
 public const string CMD_38_36 = "9764";  
 public const string CMD_38_37 = "9765";  
 public const string CMD_38_38 = "9766";  
 public const string CMD_38_39 = "9767";  
 public const string CMD_38_40 = "9768";  
 public const string CMD_38_41 = "9769";  
 public const string CMD_38_50 = "9778";  
 public const string CMD_38_51 = "9779";  
 public const string CMD_38_52 = "9780";  
 public const string CMD_38_53 = "9781";  
 public const string CMD_38_54 = "9782";  
 public const string CMD_38_55 = "9783";  

/// <summary>
/// 英雄养成
/// </summary>
 public const string CMD_39_1 = "9985";  
 public const string CMD_39_2 = "9986";  
 public const string CMD_39_3 = "9987";  
 public const string CMD_39_4 = "9988";  

/// <summary>
/// 神龛模块
/// </summary>
 public const string CMD_40_1 = "10241";  
 /// <summary>
 /// Group 40 starts at 40 × 256 = 10240, and from here on every value has five digits while group
 /// 39's run to 9988 has four. The text length changes with the number, so code that handles these
 /// strings cannot assume a fixed width.
 /// </summary>
 public const string CMD_40_2 = "10242";  
 public const string CMD_40_3 = "10243";  
 public const string CMD_40_4 = "10244";  
 public const string CMD_40_5 = "10245";  
 public const string CMD_40_6 = "10246";  

/// <summary>
/// 新手
/// </summary>
 public const string CMD_41_1 = "10497";  
 public const string CMD_41_2 = "10498";  
 public const string CMD_41_3 = "10499";  

/// <summary>
/// 护送
/// </summary>
 public const string CMD_42_1 = "10753";  
 public const string CMD_42_2 = "10754";  
 public const string CMD_42_3 = "10755";  

/// <summary>
/// 攻城模块
/// </summary>
 public const string CMD_43_1 = "11009";  
 public const string CMD_43_2 = "11010";  
 public const string CMD_43_3 = "11011";  
 public const string CMD_43_4 = "11012";  

/// <summary>
/// 新嵌套模块体系
/// </summary>
 public const string CMD_44_1 = "11265";  
 public const string CMD_44_2 = "11266";  
 public const string CMD_44_3 = "11267";  
 public const string CMD_44_4 = "11268";  
 public const string CMD_44_5 = "11269";  

/// <summary>
/// 新国王之战模块
/// </summary>
 public const string CMD_45_1 = "11521";  
 /// <summary>
 /// Group 45 starts at 45 × 256 = 11520. After CMD_45_7 at 11527 the next entry is CMD_45_30 at
 /// 11550.
 /// </summary>
 public const string CMD_45_2 = "11522";  
 public const string CMD_45_3 = "11523";  
 public const string CMD_45_4 = "11524";  
 public const string CMD_45_5 = "11525";  
 public const string CMD_45_6 = "11526";  
 public const string CMD_45_7 = "11527";  
 public const string CMD_45_30 = "11550";  
 public const string CMD_45_31 = "11551";  
 public const string CMD_45_32 = "11552";  
 public const string CMD_45_33 = "11553";  
 public const string CMD_45_34 = "11554";  
 public const string CMD_45_35 = "11555";  

/// <summary>
/// 充值模块
/// </summary>
 public const string CMD_46_1 = "11777";  
 /// <summary>
 /// Group 46 starts at 46 × 256 = 11776. Group 54 has the same summary text and starts at 13824, so
 /// each of the two groups keeps its own block of 256 values.
 /// </summary>
 public const string CMD_46_2 = "11778";  
 public const string CMD_46_3 = "11779";  
 public const string CMD_46_10 = "11786";  
 public const string CMD_46_11 = "11787";  
 public const string CMD_46_12 = "11788";  

/// <summary>
/// 聊天
/// </summary>
 public const string CMD_47_1 = "12033";  //聊天
 public const string CMD_47_2 = "12034";  //历史聊天记录
 public const string CMD_47_3 = "12035";  //屏蔽
 public const string CMD_47_4 = "12036";  //邮件提示
 public const string CMD_47_5 = "12037";  
 public const string CMD_47_6 = "12038";  
 public const string CMD_47_7 = "12039";  

/// <summary>
/// 月卡
/// </summary>
 public const string CMD_48_1 = "12289";  
 /// <summary>
 /// Group 48 starts at 48 × 256 = 12288; its three entries take 12289 to 12291, apart from group
 /// 19's 4864 to 4876.
 /// </summary>
 public const string CMD_48_2 = "12290";  
 public const string CMD_48_3 = "12291";  

/// <summary>
/// 竞技场
/// </summary>
 public const string CMD_49_1 = "12545";  
 public const string CMD_49_2 = "12546";  
 public const string CMD_49_3 = "12547";  
 public const string CMD_49_4 = "12548";  
 public const string CMD_49_5 = "12549";  
 public const string CMD_49_6 = "12550";  
 public const string CMD_49_7 = "12551";  
 public const string CMD_49_8 = "12552";  
 public const string CMD_49_9 = "12553";  
 public const string CMD_49_10 = "12554";  
 public const string CMD_49_11 = "12555";  
 public const string CMD_49_12 = "12556";  
 public const string CMD_49_13 = "12557";  
 public const string CMD_49_14 = "12558";  
 public const string CMD_49_15 = "12559";  
 public const string CMD_49_16 = "12560";  
 public const string CMD_49_17 = "12561";  
 public const string CMD_49_18 = "12562";  
 public const string CMD_49_19 = "12563";  
 public const string CMD_49_20 = "12564";  
 public const string CMD_49_21 = "12565";  
 public const string CMD_49_22 = "12566";  

/// <summary>
/// 台服充值
/// </summary>
 public const string CMD_50_1 = "12801";  
 public const string CMD_50_2 = "12802";  
 public const string CMD_50_3 = "12803";  
 public const string CMD_50_4 = "12804";  
 public const string CMD_50_5 = "12805";  

/// <summary>
/// 军阶
/// </summary>
 public const string CMD_51_1 = "13057";  
 public const string CMD_51_2 = "13058";  
 public const string CMD_51_3 = "13059";  
 public const string CMD_51_4 = "13060";  
 public const string CMD_51_5 = "13061";  
 public const string CMD_51_6 = "13062";  
 public const string CMD_51_7 = "13063";  
 public const string CMD_51_8 = "13064";  
 public const string CMD_51_9 = "13065";  
 public const string CMD_51_10 = "13066";  

/// <summary>
/// 计费点
/// </summary>
 public const string CMD_52_1 = "13313";  
 public const string CMD_52_2 = "13314";  
 public const string CMD_52_3 = "13315";  
 public const string CMD_52_4 = "13316";  
 public const string CMD_52_5 = "13317";  
 public const string CMD_52_6 = "13318";  
 public const string CMD_52_7 = "13319";  
 public const string CMD_52_8 = "13320";  
 public const string CMD_52_9 = "13321";  
 public const string CMD_52_10 = "13322";  
 public const string CMD_52_11 = "13323";  
 public const string CMD_52_13 = "13325";  

/// <summary>
/// 国家之战
/// </summary>
 public const string CMD_53_0 = "13568";  
 public const string CMD_53_1 = "13569";  
 public const string CMD_53_2 = "13570";  
 public const string CMD_53_3 = "13571";  

/// <summary>
/// 充值模块
/// </summary>
 public const string CMD_54_0 = "13824";  
 /// <summary>
 /// Group 54 starts at 54 × 256 = 13824, the value of CMD_54_0; its entries run to CMD_54_10 at
 /// 13834.
 /// </summary>
 public const string CMD_54_1 = "13825";  
 public const string CMD_54_2 = "13826";  
 public const string CMD_54_3 = "13827";  
 public const string CMD_54_4 = "13828";  
 public const string CMD_54_5 = "13829";  
 public const string CMD_54_6 = "13830";  
 public const string CMD_54_7 = "13831";  
 public const string CMD_54_8 = "13832";  
 public const string CMD_54_9 = "13833";  
 public const string CMD_54_10 = "13834";  

/// <summary>
/// 幸运类
/// </summary>
 public const string CMD_55_1 = "14081";  
 public const string CMD_55_4 = "14084";  
 public const string CMD_55_5 = "14085";  
 public const string CMD_55_6 = "14086";  
 public const string CMD_55_7 = "14087";  
 public const string CMD_55_8 = "14088";  
 public const string CMD_55_9 = "14089";  
 public const string CMD_55_10 = "14090";  
 public const string CMD_55_11 = "14091";  
 public const string CMD_55_12 = "14092";  
 public const string CMD_55_13 = "14093";  
 public const string CMD_55_14 = "14094";  
 public const string CMD_55_16 = "14096";  
 public const string CMD_55_17 = "14097";  
 public const string CMD_55_18 = "14098";  
 public const string CMD_55_19 = "14099";  
 public const string CMD_55_20 = "14100";  

/// <summary>
/// 时装
/// </summary>
 public const string CMD_56_1 = "14337";  
 public const string CMD_56_2 = "14338";  
 public const string CMD_56_3 = "14339";  
 public const string CMD_56_4 = "14340";  
 public const string CMD_56_5 = "14341";  
 public const string CMD_56_6 = "14342";  
 public const string CMD_56_7 = "14343";  

/// <summary>
/// 徽章
/// </summary>
 public const string CMD_57_1 = "14593";  
 public const string CMD_57_2 = "14594";  
 public const string CMD_57_3 = "14595";  
 public const string CMD_57_4 = "14596";  

/// <summary>
/// 宝石
/// </summary>
 public const string CMD_58_1 = "14849";  
 public const string CMD_58_2 = "14850";  
 public const string CMD_58_3 = "14851";  
 public const string CMD_58_4 = "14852";  
 public const string CMD_58_5 = "14853";  
 public const string CMD_58_6 = "14854";  

/// <summary>
/// 精彩活动[IOS充值]
/// </summary>
 public const string CMD_59_1 = "15105";  
 public const string CMD_59_2 = "15106";  
 public const string CMD_59_3 = "15107";  
 public const string CMD_59_4 = "15108";  
 public const string CMD_59_5 = "15109";  
 public const string CMD_59_6 = "15110";  
 public const string CMD_59_10 = "15114";  
 public const string CMD_59_11 = "15115";  
 public const string CMD_59_12 = "15116";  

/// <summary>
/// 活跃
/// </summary>
 public const string CMD_60_1 = "15361";  
 public const string CMD_60_2 = "15362";  
 public const string CMD_60_3 = "15363";  
 public const string CMD_60_4 = "15364";  
 public const string CMD_60_5 = "15365";  
 public const string CMD_60_6 = "15366";  
 public const string CMD_60_7 = "15367";  
 public const string CMD_60_8 = "15368";  
 public const string CMD_60_9 = "15369";  
 public const string CMD_60_10 = "15370";  
 public const string CMD_60_11 = "15371";  
 public const string CMD_60_12 = "15372";  
 public const string CMD_60_13 = "15373";  
 public const string CMD_60_14 = "15374";  

/// <summary>
/// 精彩活动
/// </summary>
 public const string CMD_61_1 = "15617";  
 public const string CMD_61_2 = "15618";  
 public const string CMD_61_3 = "15619";  
 public const string CMD_61_4 = "15620";  
 public const string CMD_61_5 = "15621";  
 public const string CMD_61_6 = "15622";  
 public const string CMD_61_7 = "15623";  
 public const string CMD_61_8 = "15624";  
 public const string CMD_61_9 = "15625";  
 public const string CMD_61_10 = "15626";  
 public const string CMD_61_11 = "15627";  
 public const string CMD_61_12 = "15628";  
 public const string CMD_61_13 = "15629";  
 public const string CMD_61_14 = "15630";  
 public const string CMD_61_15 = "15631";  
 public const string CMD_61_16 = "15632";  
 public const string CMD_61_17 = "15633";  
 public const string CMD_61_18 = "15634";  
 public const string CMD_61_19 = "15635";  
 public const string CMD_61_20 = "15636";  
 public const string CMD_61_21 = "15637";  
 public const string CMD_61_29 = "15645";  
 public const string CMD_61_30 = "15646";  
 public const string CMD_61_31 = "15647";  
 public const string CMD_61_32 = "15648";  
 public const string CMD_61_33 = "15649";  
 public const string CMD_61_34 = "15650";  
 public const string CMD_61_35 = "15651";  
 public const string CMD_61_36 = "15652";  
 public const string CMD_61_37 = "15653";  
 public const string CMD_61_38 = "15654";  
 public const string CMD_61_39 = "15655";  

/// <summary>
/// 洗练模块
/// </summary>
 public const string CMD_62_1 = "15873";  
 public const string CMD_62_2 = "15874";  
 public const string CMD_62_3 = "15875";  

/// <summary>
/// VIP特权模块
/// </summary>
 public const string CMD_63_1 = "16129";  
 public const string CMD_63_2 = "16130";  
 public const string CMD_63_3 = "16131";  
 public const string CMD_63_4 = "16132";  
 public const string CMD_63_5 = "16133";  
 public const string CMD_63_6 = "16134";  
 public const string CMD_63_7 = "16135";  
 public const string CMD_63_8 = "16136";  
 public const string CMD_63_9 = "16137";  

/// <summary>
/// 军团boss
/// </summary>
 public const string CMD_64_1 = "16385";  
 public const string CMD_64_2 = "16386";  
 public const string CMD_64_3 = "16387";  
 public const string CMD_64_4 = "16388";  

/// <summary>
/// 匹配模块
/// </summary>
 public const string CMD_65_1 = "16641";  
 public const string CMD_65_2 = "16642";  
 public const string CMD_65_3 = "16643";  
 public const string CMD_65_4 = "16644";  
 public const string CMD_65_5 = "16645";  
 public const string CMD_65_6 = "16646";  
 public const string CMD_65_7 = "16647";  
 public const string CMD_65_9 = "16649";  
 public const string CMD_65_10 = "16650";  
 public const string CMD_65_11 = "16651";  
 public const string CMD_65_12 = "16652";  
 public const string CMD_65_13 = "16653";  
 public const string CMD_65_14 = "16654";  
 public const string CMD_65_15 = "16655";  
 public const string CMD_65_16 = "16656";  
 public const string CMD_65_17 = "16657";  
 public const string CMD_65_18 = "16658";  
 public const string CMD_65_19 = "16659";  
 public const string CMD_65_20 = "16660";  
 public const string CMD_65_21 = "16661";  
 public const string CMD_65_22 = "16662";  

/// <summary>
/// 全民嘉年华
/// </summary>
 public const string CMD_66_1 = "16897";  
 public const string CMD_66_2 = "16898";  
 public const string CMD_66_3 = "16899";  
 public const string CMD_66_4 = "16900";  
 public const string CMD_66_5 = "16901";  
 public const string CMD_66_6 = "16902";  
 public const string CMD_66_7 = "16903";  
 public const string CMD_66_8 = "16904";  
 public const string CMD_66_9 = "16905";  
 public const string CMD_66_10 = "16906";  
 public const string CMD_66_11 = "16907";  

/// <summary>
/// 超值福利
/// </summary>
 public const string CMD_67_1 = "17153";  
 public const string CMD_67_2 = "17154";  
 public const string CMD_67_3 = "17155";  
 public const string CMD_67_4 = "17156";  
 public const string CMD_67_5 = "17157";  
 public const string CMD_67_6 = "17158";  
 public const string CMD_67_7 = "17159";  

/// <summary>
/// 返利商城
/// </summary>
 public const string CMD_70_1 = "17921"; //购买物品 
 public const string CMD_70_2 = "17922"; //赠送物品
 public const string CMD_70_3 = "17923"; //限时特惠
 public const string CMD_70_4 = "17924"; //限时直购

/// <summary>
/// 随机商店
/// </summary>
 public const string CMD_71_1 = "18177"; //购买
 /// <summary>
 /// Group 71 starts at 71 × 256 = 18176. Its sub-numbers jump from 12 to 20 and from 22 to 30, so
 /// CMD_71_30 is 18176 + 30 = 18206.
 /// </summary>
 public const string CMD_71_2 = "18178"; 
 public const string CMD_71_3 = "18179"; 
 public const string CMD_71_4 = "18180"; //兑换符文
 public const string CMD_71_5 = "18181";  
 public const string CMD_71_6 = "18182"; //军团币商店
 public const string CMD_71_7 = "18183"; 
 public const string CMD_71_8 = "18184"; 
 public const string CMD_71_9 = "18185"; //无价宝
 public const string CMD_71_10 = "18186"; 
 public const string CMD_71_11 = "18187"; //评选币
 public const string CMD_71_12 = "18188"; 
 public const string CMD_71_20 = "18196"; 
 public const string CMD_71_21 = "18197"; 
 public const string CMD_71_22 = "18198"; 
 public const string CMD_71_30 = "18206"; //技能商店
 public const string CMD_71_31 = "18207"; 
 public const string CMD_71_32 = "18208"; 
 public const string CMD_71_33 = "18209"; 

/// <summary>
/// 世界等级
/// </summary>
 public const string CMD_72_1 = "18433"; 
 public const string CMD_72_2 = "18434"; 
 public const string CMD_72_3 = "18435"; 
 public const string CMD_72_4 = "18436"; 
 public const string CMD_72_5 = "18437"; 
 public const string CMD_72_6 = "18438"; 
 public const string CMD_72_7 = "18439"; 
 public const string CMD_72_8 = "18440"; 
 public const string CMD_72_9 = "18441"; 
 public const string CMD_72_10 = "18442";
 public const string CMD_72_11 = "18443";
 public const string CMD_72_12 = "18444";
 public const string CMD_72_13 = "18445";

/// <summary>
/// 名将挑战
/// </summary>
 public const string CMD_73_1 = "18689";  //进入名将挑战
 /// <summary>
 /// Group 73 starts at 73 × 256 = 18688, so CMD_73_1 is 18689 and this entry is 18690.
 /// </summary>
 public const string CMD_73_2 = "18690";  //购买挑战次数
 public const string CMD_73_3 = "18691";  //过关比比
 public const string CMD_73_4 = "18692";  //领取章节奖励
 public const string CMD_73_5 = "18693"; 
 public const string CMD_73_6 = "18694"; 

/// <summary>
/// 幸运宝
/// </summary>
 public const string CMD_74_1 = "18945"; 
 public const string CMD_74_2 = "18946"; 
 public const string CMD_74_3 = "18947"; 
 public const string CMD_74_4 = "18948"; 
 public const string CMD_74_5 = "18949"; 
 public const string CMD_74_6 = "18950"; 
 public const string CMD_74_7 = "18951"; 
 public const string CMD_74_8 = "18952"; 
 public const string CMD_74_9 = "18953"; 
 public const string CMD_74_10 = "18954";
 public const string CMD_74_11 = "18955";

/// <summary>
/// 无限挑战赛
/// </summary>
 public const string CMD_75_1 = "19201"; 
 public const string CMD_75_2 = "19202"; 
 public const string CMD_75_3 = "19203"; 
 public const string CMD_75_4 = "19204"; 
 public const string CMD_75_5 = "19205";

/// <summary>
/// 每日返利
/// </summary>
 public const string CMD_76_1 = "19457"; 
 public const string CMD_76_2 = "19458"; 
 public const string CMD_76_3 = "19459"; 
 public const string CMD_76_4 = "19460"; 
 public const string CMD_76_5 = "19461"; 
 public const string CMD_76_6 = "19462"; 
 public const string CMD_76_7 = "19463"; 
 public const string CMD_76_8 = "19464"; 
 public const string CMD_76_9 = "19465"; 
 public const string CMD_76_10 = "19466";
 public const string CMD_76_11 = "19467";
 public const string CMD_76_12 = "19468";
 public const string CMD_76_13 = "19469";
 public const string CMD_76_14 = "19470";
 public const string CMD_76_15 = "19471";

/// <summary>
/// 4周年
/// </summary>
 public const string CMD_77_1 = "19713"; 
 public const string CMD_77_2 = "19714"; 
 public const string CMD_77_3 = "19715"; 
 public const string CMD_77_4 = "19716"; 
 public const string CMD_77_5 = "19717"; 
 public const string CMD_77_6 = "19718"; 
 public const string CMD_77_7 = "19719"; 
 public const string CMD_77_8 = "19720"; 
 public const string CMD_77_9 = "19721"; 
 public const string CMD_77_10 = "19722";
 public const string CMD_77_11 = "19723";
 public const string CMD_77_12 = "19724";
 public const string CMD_77_13 = "19725";
 public const string CMD_77_14 = "19726";
 public const string CMD_77_15 = "19727";
 public const string CMD_77_16 = "19728";
 public const string CMD_77_17 = "19729";
 public const string CMD_77_18 = "19730";
 public const string CMD_77_19 = "19731";
 public const string CMD_77_20 = "19732";
 public const string CMD_77_21 = "19733";
 public const string CMD_77_22 = "19734";
 public const string CMD_77_23 = "19735";
 public const string CMD_77_24 = "19736";
 public const string CMD_77_25 = "19737";
 public const string CMD_77_26 = "19738";
 public const string CMD_77_27 = "19739";

/// <summary>
/// 购气力
/// </summary>
 public const string CMD_78_1 = "19969"; 
 public const string CMD_78_2 = "19970"; 
 public const string CMD_78_3 = "19971"; 
 public const string CMD_78_4 = "19972"; 

/// <summary>
/// 基金活动
/// </summary>
 public const string CMD_79_1 = "20225";
 public const string CMD_79_2 = "20226";
 public const string CMD_79_3 = "20227";
 public const string CMD_79_4 = "20228";

/// <summary>
/// 神装
/// </summary>
 public const string CMD_80_1 = "20481";  //神装
 public const string CMD_80_2 = "20482";  //结晶合成
 public const string CMD_80_3 = "20483";  //结晶镶嵌
 public const string CMD_80_4 = "20484";  //回退结晶
 public const string CMD_80_5 = "20485";  //结晶品阶
 public const string CMD_80_6 = "20486";  //结晶问答
 public const string CMD_80_7 = "20487";  //选择答案
 public const string CMD_80_10 = "20490"; 
 public const string CMD_80_11 = "20491"; 
 public const string CMD_80_12 = "20492"; 

/// <summary>
/// 服务器热点
/// </summary>
 public const string CMD_81_1 = "20737"; //热点信息列表
 /// <summary>
 /// Group 81 starts at 81 × 256 = 20736; its last entry, CMD_81_13, is 20749.
 /// </summary>
 public const string CMD_81_2 = "20738"; //热点阵容列表
 public const string CMD_81_3 = "20739"; //热点活动
 public const string CMD_81_4 = "20740"; //热点活动内容列表
 public const string CMD_81_5 = "20741"; //热点活动领取
 public const string CMD_81_6 = "20742"; //热点兑换
 public const string CMD_81_7 = "20743"; //热点全服排行榜
 public const string CMD_81_8 = "20744"; //热点活动信息
 public const string CMD_81_9 = "20745"; //热点活动副本信息列表
 public const string CMD_81_10 = "20746";//热点活动召唤南蛮入侵以及扫荡
 public const string CMD_81_11 = "20747";//群雄逐鹿
 public const string CMD_81_12 = "20748";//群雄逐鹿排行榜
 public const string CMD_81_13 = "20749";//热点布阵

/// <summary>
/// 跨服活动
/// </summary>
 public const string CMD_82_1 = "20993"; //匹配
 /// <summary>
 /// Group 82 starts at 82 × 256 = 20992. Its entries CMD_82_20 and CMD_82_30 come to 21012 and
 /// 21022, each set by its own sub-number.
 /// </summary>
 public const string CMD_82_2 = "20994"; 
 public const string CMD_82_3 = "20995"; //进入场景
 public const string CMD_82_4 = "20996"; //申请战斗
 public const string CMD_82_5 = "20997"; 
 public const string CMD_82_6 = "20998"; 
 public const string CMD_82_7 = "20999"; //锦标赛排行榜
 public const string CMD_82_8 = "21000"; //战报列表
 public const string CMD_82_9 = "21001"; 
 public const string CMD_82_10 = "21002";//跨服通知列表
 public const string CMD_82_11 = "21003";
 public const string CMD_82_12 = "21004";
 public const string CMD_82_20 = "21012";//获取奖励
 public const string CMD_82_30 = "21022";
 public const string CMD_82_31 = "21023";
 public const string CMD_82_32 = "21024";

/// <summary>
/// 圣域争霸
/// </summary>
 public const string CMD_83_1 = "21249";
 public const string CMD_83_2 = "21250";
 public const string CMD_83_3 = "21251";
 public const string CMD_83_4 = "21252";
 public const string CMD_83_5 = "21253";

/// <summary>
/// 服务器第一名活动
/// </summary>
 public const string CMD_84_1 = "21505"; 
 public const string CMD_84_2 = "21506"; 
 public const string CMD_84_3 = "21507"; 

/// <summary>
/// 圣域争霸
/// </summary>
 public const string CMD_85_1 = "21761"; 
 /// <summary>
 /// Group 85 starts at 85 × 256 = 21760. Group 83 has the same summary text but starts at 21248, so
 /// the two groups hold separate values.
 /// </summary>
 public const string CMD_85_2 = "21762"; 
 public const string CMD_85_3 = "21763"; 
 public const string CMD_85_4 = "21764"; 
 public const string CMD_85_5 = "21765"; 
 public const string CMD_85_6 = "21766"; 
 public const string CMD_85_8 = "21768"; 
 public const string CMD_85_9 = "21769"; 
 public const string CMD_85_10 = "21770";
 public const string CMD_85_11 = "21771";
 public const string CMD_85_12 = "21772";
 public const string CMD_85_13 = "21773";
 public const string CMD_85_14 = "21774";

/// <summary>
/// 自选礼包
/// </summary>
 public const string CMD_86_1 = "22017"; //领取礼包
 public const string CMD_86_2 = "22018";

/// <summary>
/// 联合远征
/// </summary>
 public const string CMD_87_1 = "22273";
 public const string CMD_87_2 = "22274";

/// <summary>
/// 永恒之地
/// </summary>
 public const string CMD_88_1 = "22529";//进入战场
 public const string CMD_88_2 = "22530";//开始战斗
 public const string CMD_88_3 = "22531";//鼓舞
 public const string CMD_88_4 = "22532";//参与PK
 public const string CMD_88_5 = "22533";
 public const string CMD_88_6 = "22534";

/// <summary>
/// 天梯
/// </summary>
 public const string CMD_89_1 = "22785"; 
 public const string CMD_89_2 = "22786"; 
 public const string CMD_89_3 = "22787"; 
 public const string CMD_89_4 = "22788"; 

/// <summary>
/// 新军团
/// </summary>
 public const string CMD_90_1 = "23041";//军团技能
 /// <summary>
 /// Group 90 starts at 90 × 256 = 23040. Group 97 carries the same summary text and starts at
 /// 24832, so the two groups' values never overlap.
 /// </summary>
 public const string CMD_90_2 = "23042";//升级技能
 public const string CMD_90_3 = "23043";//资源捐赠
 public const string CMD_90_4 = "23044";//商店面板
 public const string CMD_90_5 = "23045";
 public const string CMD_90_6 = "23046";
 public const string CMD_90_7 = "23047";
 public const string CMD_90_8 = "23048";//操作成员（如任命官员)
 public const string CMD_90_9 = "23049";
 public const string CMD_90_10 = "23050";
 public const string CMD_90_11 = "23051";
 public const string CMD_90_12 = "23052";

/// <summary>
/// 军团战
/// </summary>
 public const string CMD_91_1 = "23297";
 public const string CMD_91_2 = "23298";
 public const string CMD_91_3 = "23299";
 public const string CMD_91_4 = "23300";
 public const string CMD_91_5 = "23301";
 public const string CMD_91_6 = "23302";
 public const string CMD_91_7 = "23303";
 public const string CMD_91_8 = "23304";
 public const string CMD_91_9 = "23305";
 public const string CMD_91_10 = "23306";
 public const string CMD_91_11 = "23307";
 public const string CMD_91_12 = "23308";
 public const string CMD_91_13 = "23309";
 public const string CMD_91_14 = "23310";
 public const string CMD_91_15 = "23311";
 public const string CMD_91_16 = "23312";
 public const string CMD_91_17 = "23313";
 public const string CMD_91_18 = "23314";

/// <summary>
/// 新聊天
/// </summary>
 public const string CMD_92_1 = "23553";
 public const string CMD_92_2 = "23554";

/// <summary>
/// 公告
/// </summary>
 public const string CMD_93_1 = "23809"; 
 public const string CMD_93_2 = "23810"; 
 public const string CMD_93_3 = "23811"; 
 public const string CMD_93_6 = "23814"; 
 public const string CMD_93_7 = "23815"; 
 public const string CMD_93_8 = "23816"; 
 public const string CMD_93_9 = "23817"; 
 public const string CMD_93_10 = "23818";

/// <summary>
/// 集字
/// </summary>
 public const string CMD_94_1 = "24065"; 
 public const string CMD_94_2 = "24066"; 
 public const string CMD_94_3 = "24067"; 
 public const string CMD_94_4 = "24068"; 
 public const string CMD_94_5 = "24069"; 
 public const string CMD_94_6 = "24070"; 

/// <summary>
/// 节日活动
/// </summary>
 public const string CMD_95_1 = "24321"; 
 public const string CMD_95_2 = "24322"; 
 public const string CMD_95_3 = "24323"; 
 public const string CMD_95_4 = "24324"; 
 public const string CMD_95_5 = "24325"; 
 public const string CMD_95_6 = "24326"; 
 public const string CMD_95_7 = "24327"; 
 public const string CMD_95_8 = "24328"; 
 public const string CMD_95_9 = "24329"; 
 public const string CMD_95_10 = "24330";

/// <summary>
/// 龙珠需求
/// </summary>
 public const string CMD_96_1 = "24577"; //合成龙珠
 public const string CMD_96_2 = "24578"; 
 public const string CMD_96_3 = "24579"; 
 public const string CMD_96_4 = "24580"; 
 public const string CMD_96_5 = "24581"; 

/// <summary>
/// 新军团
/// </summary>
 public const string CMD_97_1 = "24833";  //军团练兵场
 public const string CMD_97_2 = "24834";  //军团商店
 public const string CMD_97_3 = "24835";  //购买道具
 public const string CMD_97_4 = "24836";  //军团科技升级
 public const string CMD_97_5 = "24837"; 
 public const string CMD_97_6 = "24838"; 
 public const string CMD_97_7 = "24839"; 
 public const string CMD_97_8 = "24840"; 
 public const string CMD_97_9 = "24841"; 
 public const string CMD_97_10 = "24842";
 public const string CMD_97_11 = "24843";
 public const string CMD_97_12 = "24844";
 public const string CMD_97_13 = "24845";
 public const string CMD_97_14 = "24846";
 public const string CMD_97_15 = "24847";
 public const string CMD_97_16 = "24848";

/// <summary>
/// 4周年东海老友集
/// </summary>
 public const string CMD_98_1 = "25089"; 
 public const string CMD_98_2 = "25090"; 
 public const string CMD_98_3 = "25091"; 
 public const string CMD_98_4 = "25092"; 
 public const string CMD_98_5 = "25093"; 
 public const string CMD_98_6 = "25094"; 
 public const string CMD_98_7 = "25095"; 
 public const string CMD_98_8 = "25096"; 
 public const string CMD_98_9 = "25097"; 
 public const string CMD_98_10 = "25098";
 public const string CMD_98_11 = "25099";
 public const string CMD_98_12 = "25100";

/// <summary>
/// 成就
/// </summary>
 public const string CMD_99_1 = "25345";
 public const string CMD_99_2 = "25346";
 public const string CMD_99_3 = "25347";

/// <summary>
/// 命运馈赠
/// </summary>
 public const string CMD_100_1 = "25601"; 
 /// <summary>
 /// Group 100 starts at 100 × 256 = 25600. After CMD_100_5 at 25605 the next entry is CMD_100_10 at
 /// 25610.
 /// </summary>
 public const string CMD_100_2 = "25602"; 
 public const string CMD_100_3 = "25603"; 
 public const string CMD_100_4 = "25604"; 
 public const string CMD_100_5 = "25605"; 
 public const string CMD_100_10 = "25610";
 public const string CMD_100_11 = "25611";
 public const string CMD_100_12 = "25612";
 public const string CMD_100_13 = "25613";

/// <summary>
/// 出征灵烛
/// </summary>
 public const string CMD_101_1 = "25857";
 public const string CMD_101_2 = "25858";
 public const string CMD_101_3 = "25859";
 public const string CMD_101_4 = "25860";
 public const string CMD_101_5 = "25861";

/// <summary>
/// 洗炼装备
/// </summary>
 public const string CMD_102_1 = "26113";//获取洗炼装备属性
 public const string CMD_102_2 = "26114";//置顶洗炼属性
 public const string CMD_102_3 = "26115";//洗炼吃石头
 public const string CMD_102_4 = "26116";
 public const string CMD_102_5 = "26117";
 public const string CMD_102_6 = "26118";
 public const string CMD_102_7 = "26119";
 public const string CMD_102_8 = "26120";
 public const string CMD_102_9 = "26121";
 public const string CMD_102_10 = "26122";
 public const string CMD_102_11 = "26123";
 public const string CMD_102_12 = "26124";
 public const string CMD_102_13 = "26125";
 public const string CMD_102_14 = "26126";
 public const string CMD_102_15 = "26127";
 public const string CMD_102_17 = "26129";
 public const string CMD_102_18 = "26130";
 public const string CMD_102_19 = "26131";
 public const string CMD_102_20 = "26132";

/// <summary>
/// 赏金奖励模块
/// </summary>
 public const string CMD_103_1 = "26369";  //赏金悬赏列表
 public const string CMD_103_2 = "26370";  //刷新赏金列表
 public const string CMD_103_3 = "26371";  //领取悬赏
 public const string CMD_103_4 = "26372";  //砸金蛋
 public const string CMD_103_5 = "26373";  //领取赏金
 public const string CMD_103_6 = "26374";  //取消赏金
 public const string CMD_103_7 = "26375";  //赏金奖励
 public const string CMD_103_8 = "26376";  //邀请好友
 public const string CMD_103_9 = "26377"; 
 public const string CMD_103_10 = "26378";
 public const string CMD_103_11 = "26379";
 public const string CMD_103_13 = "26381";
 public const string CMD_103_14 = "26382";

/// <summary>
/// 封测9月版本
/// </summary>
 public const string CMD_104_1 = "26625";  //绑定设备
 public const string CMD_104_2 = "26626";  //修改昵称
 public const string CMD_104_3 = "26627"; 
 public const string CMD_104_4 = "26628"; 
 public const string CMD_104_5 = "26629"; 
 public const string CMD_104_6 = "26630"; 
 public const string CMD_104_7 = "26631"; 
 public const string CMD_104_8 = "26632"; 
 public const string CMD_104_9 = "26633";

/// <summary>
/// 塔防模块
/// </summary>
 public const string CMD_105_1 = "26881";  //塔防排行榜
 public const string CMD_105_2 = "26882";  //塔防商店
 public const string CMD_105_3 = "26883";  //购买道具
 public const string CMD_105_4 = "26884";  //塔防布阵
 public const string CMD_105_5 = "26885"; 
 public const string CMD_105_6 = "26886"; 
 public const string CMD_105_7 = "26887"; 
 public const string CMD_105_8 = "26888"; 
 public const string CMD_105_9 = "26889"; 

/// <summary>
/// 6.30更新
/// </summary>
 public const string CMD_106_1 = "27137";  //天工玉印兑换道具
 public const string CMD_106_2 = "27138"; 
 public const string CMD_106_3 = "27139"; 
 public const string CMD_106_4 = "27140"; 

/// <summary>
/// 新国王的玩法
/// </summary>
 public const string CMD_107_1 = "27393";
 public const string CMD_107_2 = "27394"; //演武, 报名和奖励查询
 public const string CMD_107_3 = "27395"; //演武， 奖励
 public const string CMD_107_4 = "27396"; //演武,英魂查询
 public const string CMD_107_5 = "27397"; //演武，结果
 public const string CMD_107_6 = "27398"; //演武，开战

/// <summary>
/// 新角色，斗魂
/// </summary>
 public const string CMD_108_1 = "27649"; //激活斗魂，洗炼斗魂，保存斗魂
 public const string CMD_108_2 = "27650"; //激活斗魂槽
 public const string CMD_108_3 = "27651"; //斗魂协议
 public const string CMD_108_4 = "27652";

/// <summary>
/// 新朋友功能
/// </summary>
 public const string CMD_109_1 = "27905";
 public const string CMD_109_2 = "27906";
 public const string CMD_109_3 = "27907";
 public const string CMD_109_4 = "27908";
 public const string CMD_109_5 = "27909";
 public const string CMD_109_6 = "27910";
 public const string CMD_109_7 = "27911";
 public const string CMD_109_8 = "27912";
 public const string CMD_109_9 = "27913";

/// <summary>
/// 新英雄副本
/// </summary>
 public const string CMD_110_1 = "28161"; 
 public const string CMD_110_2 = "28162"; 
 public const string CMD_110_3 = "28163"; 
 public const string CMD_110_4 = "28164"; 
 public const string CMD_110_5 = "28165"; 
 public const string CMD_110_6 = "28166"; 
 public const string CMD_110_7 = "28167"; 
 public const string CMD_110_8 = "28168"; 
 public const string CMD_110_9 = "28169"; 
 public const string CMD_110_10 = "28170";
 public const string CMD_110_11 = "28171";
 public const string CMD_110_12 = "28172"; //一键扫荡
 public const string CMD_110_13 = "28173"; //扭蛋
 public const string CMD_110_14 = "28174";
 public const string CMD_110_15 = "28175";

/// <summary>
/// 海加尔森林战争
/// </summary>
 public const string CMD_111_1 = "28417"; //组队战场信息
 public const string CMD_111_2 = "28418"; //组队战场详细信息
 public const string CMD_111_3 = "28419"; //创建或加入队伍
 public const string CMD_111_4 = "28420"; //消耗战场次数
 public const string CMD_111_5 = "28421";
 public const string CMD_111_6 = "28422";
 public const string CMD_111_7 = "28423";
 public const string CMD_111_8 = "28424";
 public const string CMD_111_9 = "28425";
 public const string CMD_111_10 = "28426";
 public const string CMD_111_11 = "28427";
 public const string CMD_111_12 = "28428";

/// <summary>
/// 新剧情
/// </summary>
 public const string CMD_112_1 = "28673";
 public const string CMD_112_2 = "28674";
 public const string CMD_112_3 = "28675";
 public const string CMD_112_4 = "28676";
 public const string CMD_112_5 = "28677";
 public const string CMD_112_6 = "28678";

/// <summary>
/// 注灵
/// </summary>
 public const string CMD_113_1 = "28929";  
 public const string CMD_113_2 = "28930";  
 public const string CMD_113_3 = "28931";  
 public const string CMD_113_4 = "28932";  
 public const string CMD_113_5 = "28933"; 
 public const string CMD_113_6 = "28934"; 
 public const string CMD_113_7 = "28935";

/// <summary>
/// 5.0
/// </summary>
 public const string CMD_114_1 = "29185";  
 /// <summary>
 /// Group 114 starts at 114 × 256 = 29184, so the last entry, CMD_114_5, is 29189, the largest
 /// value here. That stays below 32767, the largest signed 16-bit number; group 128 would be the
 /// first whose base, 32768, goes past it.
 /// </summary>
 public const string CMD_114_2 = "29186"; 
 public const string CMD_114_3 = "29187"; 
 public const string CMD_114_4 = "29188"; 
 public const string CMD_114_5 = "29189"; 
	}
}
