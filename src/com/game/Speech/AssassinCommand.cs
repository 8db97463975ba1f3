/*
 * Sets up the assassin's voice lines. AssassinCommand fixes roleType to "Assassin", and each
 * subclass fills cd, probability and soundList in its InitData override for one game event. The
 * comment above each subclass names its event. Most commands tied to one-off events use cd 0 and
 * probability 100, while combat chatter pairs a nonzero cd with a lower probability. Sound ids are
 * strings in the 30001–30031 range.
 */
using Com.Game.Module;
using com.game.module.fight.arpg;
using Com.Game.Utils;
using com.game.vo;

namespace Com.Game.Speech
{
	public class AssassinCommand:BaseCommand
	{
		public AssassinCommand():base(){}
		
		protected override string roleType
		{
			// Every subclass inherits this same fixed role string.
			get{return "Assassin";}
		}
	}
	
	
	//进入副本
	public class AssassinEnterCopyCommand:AssassinCommand
	{
		public AssassinEnterCopyCommand():base(){}
		
		protected override void InitData()
		{
			// This has the longest cd here, 60, paired with probability 60, and draws from three
			// clips.
			cd=60;
			probability=60;
			soundList.Add("30001");
			soundList.Add("30002");
			soundList.Add("30003");
		}
	}
	
	//被攻击且怪物剩余0-4只
	public class AssassinAttackedAndMonster0to4Command:AssassinCommand
	{
		public AssassinAttackedAndMonster0to4Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			probability=50;
			soundList.Add("30004");
			soundList.Add("30005");
		}
	}
	
	//被攻击且怪物剩余4-7只
	public class AssassinAttackedAndMonster4to7Command:AssassinCommand
	{
		public AssassinAttackedAndMonster4to7Command():base(){}
		
		protected override void InitData()
		{
			// Compared with the 0–4 case, this has a shorter cd (10) but a lower probability (20).
			cd=10;
			probability=20;
			soundList.Add("30006");
			soundList.Add("30007");
		}
	}
	
	//击杀boss
	public class AssassinKillBossCommand:AssassinCommand
	{
		public AssassinKillBossCommand():base(){}
		
		protected override void InitData()
		{
			// cd 0 with probability 100 is the pairing shared by the kill-boss, win, failure,
			// knocked-down, dead and normal-attack commands.
			cd=0;
			probability=100;
			soundList.Add("30008");
			soundList.Add("30009");
			soundList.Add("30010");
			soundList.Add("30011");
		}
	}
	
	//胜利
	public class AssassinWinCommand:AssassinCommand
	{
		public AssassinWinCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30012");
			soundList.Add("30013");
		}
	}
	
	//副本未通关
	public class AssassinClearanceFailedCommand:AssassinCommand
	{
		public AssassinClearanceFailedCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30014");
		}
	}
	
	//被击飞
	public class AssassinKnockedDownCommand:AssassinCommand
	{
		public AssassinKnockedDownCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30015");
			soundList.Add("30016");
			soundList.Add("30017");
		}
	}
	
	//死亡
	public class AssassinDeadCommand:AssassinCommand
	{
		public AssassinDeadCommand():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30018");
		}
	}
	
	//普通攻击1
	public class AssassinNormalAttack1Command:AssassinCommand
	{
		public AssassinNormalAttack1Command():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30019");
			soundList.Add("30020");
		}
	}
	
	//普通攻击2
	public class AssassinNormalAttack2Command:AssassinCommand
	{
		public AssassinNormalAttack2Command():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30021");
			soundList.Add("30022");
		}
	}
	
	//普通攻击3
	public class AssassinNormalAttack3Command:AssassinCommand
	{
		public AssassinNormalAttack3Command():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30023");
		}
	}
	
	//普通攻击4
	public class AssassinNormalAttack4Command:AssassinCommand
	{
		public AssassinNormalAttack4Command():base(){}
		
		protected override void InitData()
		{
			cd=0;
			probability=100;
			soundList.Add("30024");
			soundList.Add("30025");
		}
	}
	
	//刺客技能1
	public class AssassinSkill1Command:AssassinCommand
	{
		public AssassinSkill1Command():base(){}
		
		protected override void InitData()
		{
			// All four skill commands use cd 30. Only the probability and the clips differ.
			cd=30;
			probability=60;
			soundList.Add("30026");
		}
	}
	
	//刺客技能2
	public class AssassinSkill2Command:AssassinCommand
	{
		public AssassinSkill2Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			probability=80;
			soundList.Add("30027");
			soundList.Add("30028");
		}
	}
	
	//刺客技能3
	public class AssassinSkill3Command:AssassinCommand
	{
		public AssassinSkill3Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			probability=60;
			// Skill 3 uses 30030 and 30031, while Skill 4 uses 30029, so the ids do not follow
			// skill order.
			soundList.Add("30030");
			soundList.Add("30031");
		}
	}
	
	//刺客技能4
	public class AssassinSkill4Command:AssassinCommand
	{
		public AssassinSkill4Command():base(){}
		
		protected override void InitData()
		{
			cd=30;
			probability=50;
			soundList.Add("30029");
		}
	}
	
}
