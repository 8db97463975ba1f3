/*
 * Client copy of the sweep state: info is the board snapshot from reply 100_2, selfInfo the
 * player's data from 100_1 and result the last level result; each update raises its own code for
 * listening views. syschronizeInfo patches the snapshot in place from a step sync, and formatLog
 * with num2Alp turns a log entry into a text line with a lettered column.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;

namespace com.game.module.SurviveDungeon
{
    class SweepMode : BaseMode<SweepMode>
    {
        public const int UPDATE_SELF_INFO = 1;
        public const int UPDATE_SWEEP_INFO = 2;
        public const int SYN_SWEEP_INFO = 3;
        public const int SYN_SWEEP_RESULT = 4;
        public SweepMode() { }

        public Proto.MineSweepingInfoMsg_100_2 info { get; private set; }

        public Proto.MineSweepingSelfInfoMsg_100_1 selfInfo { get; private set; }
        public Proto.MineSweepingResultMsg_100_5 result { get; set; }

        public void updateSweepInfo(Proto.MineSweepingInfoMsg_100_2 info)
        {
            this.info = info;
            DataUpdate(UPDATE_SWEEP_INFO);
        }

        public void updateResult(Proto.MineSweepingResultMsg_100_5 result)
        {
            this.result = result;
            DataUpdate(SYN_SWEEP_RESULT);
        }

        /// <summary>
        /// Needs info to be set, which SweepControl checks before calling. Copies counters and
        /// step, patches the one cell matching the sync's position, appends its log entry, then
        /// passes the sync message along with the update code.
        /// </summary>
        public void syschronizeInfo(Proto.MineSweepingSyncMsg_100_4 msg)
        {
            info.hp = msg.hp;
            info.mineNum = msg.mineNum;
            info.flagNum = msg.flagNum;
            info.step = msg.step;
            if (msg.posList!=null)
            {
                // Stops at the first cell with matching x and y; with no match no cell changes.
                foreach (var item in info.posList)
                {
                    if (item.x==msg.posList.x && item.y==msg.posList.y)
                    {
                        item.state = msg.posList.state;
                        item.data = msg.posList.data;
                        break;
                    }
                }
            }
            if (msg.logList != null)
            {
                info.logList.Add(msg.logList);
            }
            DataUpdateWithParam(SYN_SWEEP_INFO, msg);
            
        }

        public void updateMineInfo(Proto.MineSweepingSelfInfoMsg_100_1 info)
        {
            selfInfo = info;
            DataUpdate(UPDATE_SELF_INFO);
        }

        public string formatLog(PCustomDataType.PMineSweepingLog log)
        {
            // data values 0, 100, 101 and 102 each pick their own text; any other value, e.g. 3,
            // uses SweepView_200 with the value as the fourth argument.
            if (log.data == 0)
            {
                return string.Format(LanguageManager.GetWord("SweepView_300"), log.name, log.x,num2Alp(log.y));
            }
            if (log.data == 100)
            {
                return string.Format(LanguageManager.GetWord("SweepView_400"), log.name, log.x, num2Alp(log.y));
            }
            if (log.data == 101)
            {
                return string.Format(LanguageManager.GetWord("SweepView_500"), log.name, log.x, num2Alp(log.y));
            }
            if (log.data == 102)
            {
                return string.Format(LanguageManager.GetWord("SweepView_600"), log.name, log.x, num2Alp(log.y));
            }
            return string.Format(LanguageManager.GetWord("SweepView_200"), log.name, log.x, num2Alp(log.y), log.data);
        }

        public string num2Alp(int num)
        {
            // Out-of-range values fall back to 1, so 0 or 27 give "A".
            if (num < 1 || num > 26)
            {
                num = 1;
            }
            string letter = 'A'.ToString();
            char letterChars = letter.ToCharArray()[0];
            int intvalue = letterChars;
            // Offsets from 'A': num 3 gives 65+2 = 67, which is 'C'; 26 gives 'Z'.
            intvalue += num - 1;
            char charval = (char)intvalue;
            letter = charval.ToString();
            return letter;
        }
    }

}
