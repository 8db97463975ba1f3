
namespace com.game.Public.LocalVar
{
    /// <summary>
    /// Key names for locally saved values. The string, not the constant name, is the stored key.
    /// Editing a value loses access to data already saved under the old one. Two constants with the
    /// same value would share one entry, so every value must stay distinct.
    /// </summary>
    public class LocalVarConst
    {
        public const string COPY_WORLD_ID = "Copy_WorldId";
        /// <summary>
        /// 是否接收综合频道聊天
        /// </summary>
        public const string CHAT_REC_ZH_CHANNEL = "Chat_RecieveZongHeChannel";
        /// <summary>
        /// 是否接收阵营频道聊天
        /// </summary>
        public const string CHAT_REC_ZY_CHANNEL = "Chat_RecieveZhenYingChannel";
        /// <summary>
        /// 是否接收私聊
        /// </summary>
        public const string CHAT_REC_SL_CHANNEL = "Chat_RecieveSiLiaoChannel";
        /// <summary>
        /// 是否接收队伍聊天
        /// </summary>
        public const string CHAT_REC_DW_CHANNEL = "Chat_RecieveTeamChannel";
        /// <summary>
        /// 引导技能开启
        /// </summary>
        public const string GUIDE_SKILL_OPEN = "Guide_SkillOpen";
        /// <summary>
		/// 登录上一次服务器
		/// </summary>
		public const string LOGIN_SERVER = "Login_Server";
        /// <summary>
        /// 每日登录次数
        /// </summary>
        public const string LOGIN_NUMONDATE = "LoginNumOnDate";
        /// <summary>
        /// 商城购买列表
        /// </summary>
        public const string MALLSHOP_LIST = "MallShopList";
        /// <summary>
        /// 行会提示有未打开面板
        /// </summary>
        public const string GUILD_VIEW_HAS_OPEN = "Guild_View_Has_Open";

        public const string DAILY_GO_HAS_GUIDE = "Daily_Go_Has_Guide";

        public const string NEED_LEVEL_UP_PANEL_OPEN = "NEED_LEVEL_UP_PANEL_OPEN";
        /// <summary>
        /// 新手完成步数发送到后台
        /// </summary>
		public const string NEWBIE_STEP_SEND = "Newbie_Step_Send";
		/// <summary>
		/// 宠物破笼飞入
		/// </summary>
		public const string PET_WAKEUP_FLY_FLAG = "Pet_Wakeup_Fly_Flag";
        /// <summary>
        /// 引导快速完成任务
        /// </summary>
        public const string GUIDE_QUIKE_FINISH_TASK = "GUIDE_QUIKE_FINISH_TASK";
		/// <summary>
		/// 引导仓库
		/// </summary>
		public const string GUIDE_WAREHOUSE = "GUIDE_WAREHOUSE";
		/// <summary>
		/// 引导拍卖
		/// </summary>
		public const string GUIDE_AUTION = "GUIDE_AUTION";

		/// <summary>
		/// 引导标识
		/// </summary>
		public const string GUIDE_FLAG = "Guide_Flag";
		/// <summary>
		/// 引导爱情家园
		/// </summary>
		public const string GUIDE_LOVE_HOME = "Guide_Love_Home";
		/// <summary>
		/// 引导生魂
		/// </summary>
		public const string GUIDE_SOUL = "Guide_Soul";
		/// <summary>
		/// 是否跳转到内测包
		/// </summary>
		public const string IS_TEST_UPDATE_MODE = "Is_Test_Update_Mode";
		/// <summary>
		/// 腾讯支付需要再次确认
		/// </summary>
		public const string TENCENT_PAY_NEED_CONFIRM = "Tencent_Pay_Need_Confirm";
		/// <summary>
		/// 腾讯支付订单号历史记录
		/// </summary>
		public const string TENCENT_PAY_ORDER_LIST = "Tencent_Pay_Order_List";
		/// <summary>
		/// 腾讯支付金额历史记录
		/// </summary>
		public const string TENCENT_PAY_MONEY_LIST = "Tencent_Pay_Money_List";
		/// <summary>
		/// 哇爆跨平台打折卡信息缓存
		/// </summary>
		public const string WA_BAO = "wa_bao";
        /// <summary>
        /// 玩法进度条快捷传送
        /// </summary>
        public const string CROSS_MAP_QUICK_TRANSFER = "Cross_Map_Quick_Transfer";
        /// <summary>
        /// 引导第一次弹起
        /// </summary>
        public const string GUIDE_FIRST_OPEN = "GUIDE_FIRST_OPEN";
        /// <summary>
        /// 换装ETag
        /// </summary>
        public const string AVATAR_ETAG = "AVATAR_ETAG";
        /// <summary>
        /// 临时换装ETag
        /// </summary>
        public const string TEMP_AVATAR_ETAG = "TEMP_AVATAR_ETAG";
        /// <summary>
        /// avatar loaddate
        /// </summary>
        public const string AVATAR_LOAD_TIME = "AVATAR_LOAD_TIME";
        /// <summary>
        /// 用于facebook邀请好友列表
        /// </summary>
        public const string FACEBOOK_INVITE_USER_LIST = "facebook_invite_user_list";
        /// <summary>
        /// 已经facebook邀请好友列表
        /// </summary>
        public const string FACEBOOK_HAS_INVITE_USER_LIST = "facebook_has_invite_user_list";
        /// <summary>
        /// 公告 每日弹窗（首次登陆，自动打开一次个每日的）
        /// </summary>
        public const string LAST_AUTO_OPEN_GONGGAO_DAY = "last_auto_open_gonggao_day";
		/// <summary>
		/// 上一次战斗地图id
		/// </summary>
		public const string LAST_FIGHT_COPYID = "last_fight_copyid";

        //iOS ================================
        /// <summary>
        /// 苹果一次付款的 orderID
        /// </summary>
        public const string ONE_PAY_ORDER_LIST = "One_Pay_Order_List";
        /// <summary>
        /// 苹果一次付款的苹果充值凭证
        /// </summary>
        public const string ONE_RECEIPT = "One_Receipt_";
        
        //Google ================================
        /// <summary>
        /// google bill的 orderID
        /// </summary>
        public const string GOOGLE_PAY_ORDER_LIST = "Google_Pay_Order_List";
        /// <summary>
        /// google bill 的extdata
        /// </summary>
        public const string GOOGLE_EXTDATA = "Google_Extdata_";
        /// <summary>
        /// gBill下单号
        /// </summary>
        public const string GOOGLE_SKU = "Google_Sku_";
        /// <summary>
        /// google 的token
        /// </summary>
        public const string GOOGLE_TOKEN = "Google_Token_";

        /// <summary>
        /// 创建角色时间
        /// </summary>
        public const string CREATE_ROLE_TIME = "Create_Role_Time";

        /// <summary>
        /// These values mix upper and lower case. Keep the exact spelling, since a differently
        /// cased string is a different key.
        /// </summary>
        public const string CD_TIME = "CD_Time";
        public const string COPYEND_TIME = "COPYEND_Time";

        public const string CD_MAPID = "CD_MAPID";


        public const string MOUNTTRAIN_HAS_ONEKEY = "mount_train_has_onekey";
	}
}
