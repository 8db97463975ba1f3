/*
 * Decodes pay goods info. The stream puts the uint price list first and the month-card byte after
 * it, so read runs opposite to the order in which the fields are declared.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class PayPayGoodsInfoMsg_45_3
    {
        public byte monthCardDays; // 月卡可购买天数
        public List<uint> moneyList = new List<uint>();  // 价格列表

        public PayPayGoodsInfoMsg_45_3() { }

        public static int getCode()
        {
            return 0x2D03;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, this.moneyList);
            this.monthCardDays = proto_util.readUByte(msdata);
        }

    }
}
