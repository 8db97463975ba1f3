/*
 * Reports newbie-guide step ids to the server, each at most once while its local flag stays
 * stored. Game code calls static hooks such as Move, OpenView or FinishCopy at the matching
 * moments, and each hook maps the event to an S_ step id and passes it to SendNewbieStep. That
 * method checks a local boolean keyed by the step, sends through LoginControl only when the flag
 * is unset, and then sets it, so repeated events send nothing further. Several hooks have empty
 * bodies and report nothing.
 */
using com.game.manager;
using com.game.module.login;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;

using com.u3d.bases.loader;

using UnityEngine;
using Com.Game.Module.GoodsSend;

namespace com.net.debug
{
	internal class StatisLog
	{
		/// <summary>
		/// StepAll repeats these values as literals, so changing a constant here does not change
		/// that array.
		/// </summary>
		public const ushort S_10000 = 10000;//启动游戏前，开始加载资源
		public const ushort S_10010 = 10010;//资源加载完成，登陆界面显示
		public const ushort S_10020 = 10020;//打开imps选择右上角进服
		public const ushort S_10030 = 10030;//选择时空界面，sc30103返回
		public const ushort S_10040 = 10040;//发送登录，sc40103登录返回
		public const ushort S_10050 = 10050;//创建角色
		public const ushort S_10060 = 10060;//点击随机生成角色名，sc60103返回
		public const ushort S_10070 = 10070;//请求登录
		public const ushort S_10080 = 10080;//进入主界面
		public const ushort S_10090 = 10090;//控制角色移动
		public const ushort S_10100 = 10100;//主角攻击
		public const ushort S_10110 = 10110;//接取任务
		public const ushort S_10120 = 10120;//主角进行技能释放
		public const ushort S_10130 = 10130;//打开时空挑战副本
		public const ushort S_10140 = 10140;//boss血量降到30%
		public const ushort S_10150 = 10150;//激怒
		public const ushort S_10160 = 10160;//副本中死亡
		public const ushort S_10170 = 10170;//副本内主角头像
		public const ushort S_10180 = 10180;//副本后续剧情
		public const ushort S_10190 = 10190;//首冲界面
		public const ushort S_10200 = 10200;//活动界面
		public const ushort S_10210 = 10210;//个人空间
		public const ushort S_10220 = 10220;//拍卖行
		public const ushort S_10230 = 10230;//幸运转盘
		public const ushort S_10240 = 10240;//登录有礼
		public const ushort S_10250 = 10250;//打开商城界面
		public const ushort S_10260 = 10260;//打开put in界面
		public const ushort S_10270 = 10270;//打开put back界面
		public const ushort S_10280 = 10280;//打开装备精炼界面
		public const ushort S_10290 = 10290;//点击精炼功能
		public const ushort S_10300 = 10300;//刚进系统的剧情动画
		public const ushort S_10310 = 10310;//点击开启偷袭
		public const ushort S_10320 = 10320;//技能栏内新解锁技能开启
		public const ushort S_10330 = 10330;//打开商城刷新界面，发送3020201
		public const ushort S_10340 = 10340;//点击购买商城中的商品
		public const ushort S_10350 = 10350;//实时反馈
		public const ushort S_10360 = 10360;//点击上马
		public const ushort S_10370 = 10370;//一骑讨在线时间数据反馈
		public const ushort S_10380 = 10380;//VIP点数
		public const ushort S_10390 = 10390;//查看奖励步骤id
		public const ushort S_10400 = 10400;//查看每日充值界面
		public const ushort S_10410 = 10410;//查看开服折扣界面
		public const ushort S_10420 = 10420;//查看会员礼包界面
		public const ushort S_10430 = 10430;//查看充值后是否弹出累计充值活动界面
		public const ushort S_10440 = 10440;//完成经验时空或者金币时空副本

		/// <summary>Steps sent by name; the value follows the last S_ step.</summary>
		public enum NewbieStep
		{
			/// <summary>
			/// Continues the ten-step spacing after 10440 and still fits in the ushort that
			/// SendNewbieStep takes, given a cast.
			/// </summary>
			Strenghten_Upgrade = 10450,//equipment strengthen upgrade
		}

		#region 新手引导步骤计数控制
		
		public static void SendNewbieStep(ushort step)
		{
			// The key joins the prefix and the number, so step 10090 uses "Newbie_Step_Send10090".
			if(LocalVarManager.GetBool("Newbie_Step_Send" + step))
				return;
		
			Singleton<LoginControl>.Instance.SendNewbieStep(step);
		
			// The flag is set only after the send call returns, so if that call throws, the step
			// is tried again on the next event.
			LocalVarManager.SetBool("Newbie_Step_Send" + step, true);
		}

		#endregion
		/*步骤：在具体逻辑处调用
		*10190		任何方式打开首冲界面
		*10200		任何方式打开活动界面
		*10210		任何方式打开个人空间
		*10220		任何方式打开拍卖行
		*10230		任何方式打开幸运转盘
		*10240		任何方式打开登录有礼
		*10250		任何方式打开商城界面不包含商城打开
		*10260		任何方式打开放入界面
		*10270		任何方式打开取回界面
		*10280		任何方式打开精炼界面
		*10310		上发上坐骑指令后发送
		*10320		学习任意技能调用
		*10360		上发上坐骑指令调用
		*10440		金币或经验时空结算结束发送
		*/

		public static void OpenView(IView view)
		{
			// Checks run in order and stop at the first match; a view of any type not tested here
			// reports nothing.
			if (view is FirstPayView)
			{
				SendNewbieStep(StatisLog.S_10190);
			}
			else if (view is Com.Game.Module.Activity.ActivityView)
			{
				SendNewbieStep(StatisLog.S_10200);
			}
			else if (view is Assets.Scripts.com.game.module.Love.PersonalZoneView)
			{
				SendNewbieStep(StatisLog.S_10210);
			}
			else if (view is Assets.Scripts.com.game.module.Auction.AuctionView)
			{
				SendNewbieStep(StatisLog.S_10220);
			}
			else if (view is com.game.module.TurnPlate.GiftLuckyRouletteView)
			{
				SendNewbieStep(StatisLog.S_10230);
			}
			else if (view is com.game.module.LoginAward.LoginAwardView)
			{
				SendNewbieStep(StatisLog.S_10240);
			}
			else if (view is MallMainView)
			{
				SendNewbieStep(StatisLog.S_10250);
			}
			else if (view is BackMaterialsView)
			{
				SendNewbieStep(StatisLog.S_10270);
			}
			else if (view is Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView)
			{
				SendNewbieStep(StatisLog.S_10280);
			}
		}

		/// <summary>
		/// Empty, so a scene change reports no step.
		/// </summary>
		public static void ChangeSceneOk()
		{
		}

		public static void Move()
		{
			// Called on each move, but only the first call reaches the server.
			SendNewbieStep(S_10090);
		}

		public static void MeStartAttack()
		{
			SendNewbieStep(S_10100);
		}


		/// <summary>
		/// 记录玩家放技能
		/// </summary>
		/// <param name="skillType">job=1普通技能，job=2 job=3技能，job=4武魂技能</param>
		public static void MeStartSkill(int skillType)
		{
			// Only type 4 reports a step; types 1 to 3 are ignored.
			if (skillType == 4)
			{
				SendNewbieStep(StatisLog.S_10120);
			}
		}

		/// <summary>
		/// Reports step 10300 once, however many stories are played.
		/// </summary>
		public static void PlayStory()
		{
			SendNewbieStep(StatisLog.S_10300);
		}


		/// <summary>
		/// Empty, so a boss spawn reports nothing.
		/// </summary>
		public static void BossBorn()
		{
		}

		public static void BossDead()
		{
			// A boss death reports step 10140 only on map 20011.
			if (MeVo.instance.mapId == 20011u)
			{
				SendNewbieStep(S_10140);
			}
		}

		public static void NpcDialogShow()
		{
		}

		public static void MeStoryDead()
		{
			//ps:此功能暂无
		}

		public static void FirstCopyStoryEnd()
		{
			//ps:此功能暂无
		}

		public static void FinishCopy()
		{
			// Only a dungeon for which IsExpDungeon is true reports 10440; other finished dungeons
			// report nothing.
			if (Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.IsExpDungeon())
			{
				SendNewbieStep(S_10440);
			}
		}

		#region 步骤ID列表
		/// <summary>
		/// Holds the 45 S_ values from 10000 to 10440 in steps of ten; the enum value 10450 is not
		/// among them.
		/// </summary>
		public static ushort[] StepAll = new ushort[]
		{
			10000,
			10010,
			10020,
			10030,
			10040,
			10050,
			10060,
			10070,
			10080,
			10090,
			10100,
			10110,
			10120,
			10130,
			10140,
			10150,
			10160,
			10170,
			10180,
			10190,
			10200,
			10210,
			10220,
			10230,
			10240,
			10250,
			10260,
			10270,
			10280,
			10290,
			10300,
			10310,
			10320,
			10330,
			10340,
			10350,
			10360,
			10370,
			10380,
			10390,
			10400,
			10410,
			10420,
			10430,
			10440
		};
		#endregion
	}
}
