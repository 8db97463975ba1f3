/*
 * Holds the player's fame points and sends the upgrade request. It decides whether the upgrade tip
 * shows by comparing those points with the requirement in the next SysfameVo row.
 */
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;

namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameModel : BaseMode<FameModel>
    {
        #region 数据结构
        public const int UPDATE_fameValue = 1;
        public const int UPDATE_lvl = 2;

        /// <summary>
        /// Set once in the constructor to the number of SysfameVo rows, so a title id at or above
        /// it counts as the top level and never shows the tip.
        /// </summary>
        public readonly int FameLvlMax;

        public uint MyPoint { get; set; }
        #endregion

        public bool _showTips = false;

        #region Tips相关

        public override bool ShowTips
        {
            get
            {
                return _showTips;
            }
            set
            {
                _showTips = value;
            }
        }

        /// <summary>
        /// 刷新tips数据
        /// </summary>
        public void updateShowTips()
        {
            if (MeVo.instance.FameTitleId >= FameLvlMax)
            {
                _showTips = false;
                return;
            }

            // Rows are looked up by id, so the next level's row has id FameTitleId + 1. For
            // example, at title 3 with 500 points and row 4 requiring 400, the tip turns on.
            var sysVo = BaseDataMgr.instance.GetDataById<SysfameVo>((byte)(MeVo.instance.FameTitleId + 1));
            if (MyPoint >= sysVo.fame)
            {
                _showTips = true;
            }
            else
            {
                _showTips = false;
            }
        }
        #endregion

        #region 请求操作
        //请求升级

        public void request84_2LvlUp()
        {
            var stream = new MemoryStream();
            Module_84.write_84_2(stream);
            AppNet.gameNet.send(stream, 84, 2);
        }
        #endregion

        public FameModel()
        {
            var dataList = BaseDataMgr.instance.GetDataListByType<SysfameVo>();
            FameLvlMax = dataList.Count;
        }
    }
}
