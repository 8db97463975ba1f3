/*
 * Handles module 58 traffic for wild bosses. NetListener binds six command strings to handlers,
 * and each handler decodes a proto message, writes it into the WildBossMode singleton and fires an
 * update code for the views. RequestBossList and RequestBossStates send module 58 commands 1 and
 * 4; their replies are handled by Func_58_1 and Func_58_4. Func_58_1 also writes player and guild
 * counts onto the map point of each boss's map.
 */
using System;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;

namespace com.game.module.WildBoss
{
    /// <summary>
    /// 野外boss控制类
    /// </summary>
    public class WildBossControl : BaseControl<WildBossControl>
    {
        public WildBossControl()
        { 

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("14849", Func_58_1);
            AppNet.main.addCMD("14850", Func_58_2);
            AppNet.main.addCMD("14851", Func_58_3);
            AppNet.main.addCMD("14852", Func_58_4);
            AppNet.main.addCMD("14853", Func_58_5);
            AppNet.main.addCMD("14854", Func_58_6);
        }


        /// <summary>
        ///返回野外BossInfo 
        /// </summary>
        private void Func_58_1(com.net.interfaces.INetData data)
        {
            Proto.FieldBossInfoMsg_58_1 msg = new Proto.FieldBossInfoMsg_58_1();
            msg.read(data.GetMemoryStream());

            // order boss info by difficulty
            msg.info.Sort(InfoListSort);

            //提供给野外boss列表
            Singleton<WildBossMode>.Instance.infoList = msg.info;
            // infoList is replaced before code 1000 fires, so listeners read the sorted list.
            Singleton<WildBossMode>.Instance.DataUpdate(1000);
            //通知地图上UI创建
            foreach (PCustomDataType.PFieldBoss boss in msg.info)
            {
                MapTransferVo transferVo = AppMap.Instance.GetMapPointByMapid(boss.mapId);
                // Bosses whose map has no transfer point, or whose point has no display, are
                // skipped.
                if (transferVo == null) continue;
                com.u3d.bases.display.effect.MapPointDisplay mp = AppMap.Instance.GetMapPoint(transferVo.id.ToString());
                if (mp != null)
                {
                    mp.ShowRoleNum(String.Format(LanguageManager.GetWord("WildBossControl_100"),
                    boss.curNum, boss.maxNum, boss.curGuildNum, boss.maxGuildNum));
                }
            }
        }

        /// <summary>
        /// 排序，优先小怪
        /// </summary>
        private int InfoListSort(PCustomDataType.PFieldBoss p1, PCustomDataType.PFieldBoss p2)
        {
            // Sorts ascending by the configured hard value, so a boss with hard 1 comes before one
            // with hard 3. Both ids must have a SysWildBossVo record.
            return BaseDataMgr.instance.GetDataById<SysWildBossVo>(p1.id).hard - BaseDataMgr.instance.GetDataById<SysWildBossVo>(p2.id).hard;
        }

        /// <summary>
        /// 请求野外boss列表
        /// </summary>
        public void RequestBossList(uint mapid)
        {
            MemoryStream ms = new MemoryStream();
            Proto.Module_58.write_58_1(ms, mapid);
            AppNet.gameNet.send(ms, 58, 1);
        }

        /// <summary>
        ///返回怪物猎人地图boss数量
        /// </summary>
        private void Func_58_2(com.net.interfaces.INetData data)
        {
            Proto.FieldBossEnemyNumMsg_58_2 msg = new Proto.FieldBossEnemyNumMsg_58_2();
            msg.read(data.GetMemoryStream());

            // The count is passed as an int parameter with code 1002.
            Singleton<WildBossMode>.Instance.DataUpdateWithParam(1002, (int)msg.num);
        }


        /// <summary>
        ///（广播）返回野外boss对最高血量玩家广播
        /// </summary>
        private void Func_58_3(com.net.interfaces.INetData data)
        {
            Proto.FieldBossHurtRatioMsg_58_3 msg = new Proto.FieldBossHurtRatioMsg_58_3();
            msg.read(data.GetMemoryStream());

            // The ratio is passed as an int parameter with code 1001.
            Singleton<WildBossMode>.Instance.DataUpdateWithParam(1001, (int)msg.ratio);
        }



        /// <summary>
        ///请求野外boss状态
        /// </summary>
        public void RequestBossStates()
        {
            MemoryStream ms = new MemoryStream();
            Proto.Module_58.write_58_4(ms);
            AppNet.gameNet.send(ms, 58, 4);
        }

        /// <summary>
        ///（广播）返回野外boss状态
        /// </summary>
        private void Func_58_4(com.net.interfaces.INetData data)
        {
            Proto.FieldBossStatusMsg_58_4 msg = new Proto.FieldBossStatusMsg_58_4();
            msg.read(data.GetMemoryStream());

            // The dictionary is emptied and rebuilt from each message. Add throws
            // ArgumentException if one message repeats a key.
            Singleton<WildBossMode>.Instance.bossStateDic.Clear();

            foreach (PCustomDataType.PKeyValue kv in msg.list)
            {
                Singleton<WildBossMode>.Instance.bossStateDic.Add(kv.key, kv.val);
            }

            // Code 1003 fires only after the dictionary is fully rebuilt.
            Singleton<WildBossMode>.Instance.DataUpdate(1003);
        }

        /// <summary>
        /// 返回开启客户端野外boss场景开关
        /// </summary>
        private void Func_58_5(com.net.interfaces.INetData data)
        {
            Proto.FieldBossShowIconMsg_58_5 msg = new Proto.FieldBossShowIconMsg_58_5();
            msg.read(data.GetMemoryStream());

            // The flag is stored on the model and also forwarded to the activity button with id
            // 117.
            Singleton<WildBossMode>.Instance.isShowIcon = msg.show;

            // update act client
            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(117, msg.show);
        }

        /// <summary>
        /// （广播）返回野外最强玩家名字
        /// </summary>
        /// <param name="data"></param>
        private void Func_58_6(com.net.interfaces.INetData data)
        {
            Proto.FieldBossTargetMsg_58_6 msg = new Proto.FieldBossTargetMsg_58_6();
            msg.read(data.GetMemoryStream());
            // The name is passed to the model unchanged.
            Singleton<WildBossMode>.Instance.updateBossTargetName(msg.name);
        }
    }
}
