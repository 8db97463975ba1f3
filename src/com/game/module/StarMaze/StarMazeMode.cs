/*
 * Holds the star maze state shared by StarMazeControl and the views: pass and entry flags, the
 * exchange list, the chosen position and the last maze map id. StarMaze arms OnChangeMap, which
 * reacts once to the next map update with code 40010 and then unsubscribes itself.
 */
using com.game.module.test;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.map;
using com.game.Public.Message;

namespace com.game.module.StarMaze
{
    public class StarMazeMode : BaseMode<StarMazeMode>
    {
        // 全部大关卡通关
        public bool TodayPass;
        //是否可以通关,进关推图
        public bool CanEnter;
        //兑换物品列表
        public List<PKeyValue> exchangeGoodsList = new List<PKeyValue>();
        public const int ExchangeGoodsListUpdate = 1001;
        public const int MazeInfoListUpdate = 1002;
		public byte Pos { get; set; }

		/// <summary>
		/// Every write also pushes the tip state for activity 158 to ExperienceMode.
		/// </summary>
		public override bool ShowTips
		{
			get { return base.ShowTips; }
			set
			{
				base.ShowTips = value;
				UpdateActBtnState();
			}
		}


		public void StarMaze()
		{
            Singleton<MapMode>.Instance.dataUpdated += OnChangeMap;
        }

        public int lastStarMazeMapID = 0;

        /// <summary>
        /// Looked up once, when the type is first used.
        /// </summary>
        private static readonly string string1 = LanguageManager.GetWord("StarMazeMode_100");
        private static readonly string string2 = LanguageManager.GetWord("StarMazeMode_200");

        public void OnChangeMap(object sender, int code)
        {
            if (code == 40010)
            {
                if (MapParser.Instance.IsStarMaze)
                {
					if (lastStarMazeMapID>0)
					{
						// Compares map ids: last 5 and new 6 picks string2, while last 6 and new
						// 5, or equal ids, pick string1; leaving the maze always uses string1 and
						// clears the id.
						if (lastStarMazeMapID >= MapParser.Instance.MapVo.id)
						{
							MessageManager.Show(string1 + MapParser.Instance.MapVo.name);
						}
						else
						{
							MessageManager.Show(string2 + MapParser.Instance.MapVo.name);
						}
					}
						
                    lastStarMazeMapID = MapParser.Instance.MapVo.id;
                }
                else
                {
                    MessageManager.Show(string1 + MapParser.Instance.MapVo.name);
                    lastStarMazeMapID = 0;
                }

                Singleton<MapMode>.Instance.dataUpdated -= OnChangeMap;
            }
        }

        public void OnUpdateMazeInfo(StarMazeActivityInfoMsg_74_8 msg)
        {
            DataUpdateWithParam(MazeInfoListUpdate, msg);
        }

		private void UpdateActBtnState()
		{
			Singleton<com.game.module.Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new com.game.module.Experience.ExperienceActBtnUpdateEvent(158, ShowTips));
		}
	}
}
