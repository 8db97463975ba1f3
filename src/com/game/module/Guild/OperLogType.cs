using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Each TYPE_n equals n; {0} and {1} in the comments below mark inserted values.
    /// </summary>
    public enum OperLogType:int
    {
        TYPE_1 = 1,	//封锁家族成员{0}-{1}
        TYPE_2 = 2,	//解封家族成员{0}-{1}
        TYPE_3 = 3,	//转让族长给{0}
        TYPE_4 = 4,	//设置{0}为族长
        TYPE_5 = 5,	//撤销族长职位
        TYPE_6 = 6,	//设置{0}为副族长
        TYPE_7 = 7,	//撤销副族长职位
        TYPE_8 = 8,	//设置{0}为精英
        TYPE_9 = 9,	//设置{0}为成员
        TYPE_10 = 10,	//设置{0}为见习成员
        TYPE_11 = 11,	//开除{0}
        TYPE_12 = 12,	//邀请{0}加入家族
         TYPE_13 = 13,	//马贩子送出{0}匹马
        TYPE_14 = 14,	//请求加入家族
        TYPE_15 = 15,	//取消申请加入家族
        TYPE_16 = 16	//加入家族

    }
}
