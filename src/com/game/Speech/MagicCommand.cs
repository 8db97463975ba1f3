/*
 * Sets up the mage's voice lines. MagicCommand fixes roleType to "Magic", and each subclass sets
 * cd, probability and soundList in InitData for the event named in its summary. Clip ids run from
 * 20001 to 20022 as strings. Unlike the assassin set, entering a copy here uses cd 0 and
 * probability 100, while repeating lines such as continuous movement and the normal-attack cycle
 * use cd 60.
 */
using Com.Game.Module;
using com.game.module.fight.arpg;
using Com.Game.Utils;
using com.game.vo;

namespace Com.Game.Speech
{
	public class MagicCommand:BaseCommand
	{
		public MagicCommand():base(){}
		
		protected override string roleType
		{
			// Every mage subclass inherits this same fixed role string.
			get{return "Magic";}
		}
	}
	
	/// <summary>
	/// 持续行进
	/// </summary>
	public class MagicContinueMoveDirectionCommand:MagicCommand
	{
		public MagicContinueMoveDirectionCommand() :base(){}
		
		protected override void InitData()
		{
			cd=60;
			probability=50;
			soundList.Add("20001");
			soundList.Add("20002");
		}
	}
	
	/// <summary>
	///使用技能且怪物大于7只
	/// </summary>
	public class MagicUseSkillAndMonsterOver7Command:MagicCommand 
	{
		public MagicUseSkillAndMonsterOver7Command():base(){}
		
		protected override void InitData()
		{
			cd=20;
			probability=40;
			soundList.Add("20003");
		}
	}
	
	/// <summary>
	/// 被攻击且怪物剩余0~4只
	/// </summary>
	public class MagicAttackedAndMonster0to4Command:MagicCommand 
	{
		public MagicAttackedAndMonster0to4Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			// With more monsters left, the 4–7 variant below speaks more often (cd 10, probability
			// 50) than this one (cd 30, probability 20).
			probability=20;
			soundList.Add("20004");
			soundList.Add("20005");
		}
	}
	
	/// <summary>
	/// 被攻击且怪物剩余4~7只
	/// </summary>
	public class MagicAttackedAndMonster4to7Command:MagicCommand 
	{
		public MagicAttackedAndMonster4to7Command():base(){}
		
		protected override void InitData()
		{
			cd=10;
			probability=50;
			soundList.Add("20006");
			soundList.Add("20007");
		}
	}
	
	/// <summary>
	/// 被攻击且损失百分比10以上
	/// </summary>
	public class MagicAttackedAndHurtOverPercent10Command:MagicCommand 
	{
		public MagicAttackedAndHurtOverPercent10Command():base(){}
		
		protected override void InitData()
		{
			cd=20;
			probability=40;
			soundList.Add("20008");
			soundList.Add("20009");
		}
	}
	
	/// <summary>
	/// HP低于百分之5
	/// </summary>
	public class MagicHPBelowPercent5Command:MagicCommand 
	{
		public MagicHPBelowPercent5Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			// This is the only nonzero-cd mage command with probability 100, so it always speaks
			// once its 30 cd allows.
			probability=100;
			soundList.Add("20010");
			soundList.Add("20011");
		}
	}
	
	/// <summary>
	///击杀Boss
	/// </summary>
	public class MagicKillBossCommand:MagicCommand 
	{
		public MagicKillBossCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("20012");
			soundList.Add("20013");
			soundList.Add("20014");
			soundList.Add("20015");
		}
	}
	
	/// <summary>
	/// 普攻循环
	/// </summary>
	public class MagicNormalSkillCycleCommand:MagicCommand 
	{
		public MagicNormalSkillCycleCommand():base(){}
		
		protected override void InitData()
		{
			cd=60;
			probability=100;
			soundList.Add("20016");
		}
	}
	
	/// <summary>
	///副本未通关
	/// </summary>
	public class MagicClearanceFailedCommand:MagicCommand 
	{
		public MagicClearanceFailedCommand():base(){}
		
		protected override void InitData()
		{
			cd=60;
			probability=100;
			soundList.Add("20017");
		}
	}
	
	/// <summary>
	/// 进入副本
	/// </summary>
	public class MagicEnterCopyCommand:MagicCommand 
	{
		public MagicEnterCopyCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("20018");
			soundList.Add("20019");
		}
	}
	
	/// <summary>
	/// 获得大量奖励
	/// </summary>
	public class MagicGetBigRewardCommand:MagicCommand 
	{
		public MagicGetBigRewardCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("20020");
			soundList.Add("20021");
		}
	}
	
	/// <summary>
	/// 死亡
	/// </summary>
	public class MagicBeautiCryCommand:MagicCommand 
	{
		public MagicBeautiCryCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			// Reuses the ids of the skill-over-7 command (20003) and the two attacked commands
			// (20004–20007), so changing those ids also changes this list.
			soundList.Add("20003");
			soundList.Add("20004");
			soundList.Add("20005");
			soundList.Add("20006");
			soundList.Add("20007");
		}
	}
	
	/// <summary>
	/// 胜利
	/// </summary>
	public class MagicWinCommand:MagicCommand 
	{
		public MagicWinCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("20022");
		}
	}
}
