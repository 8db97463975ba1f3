/*
 * Holds process-wide game settings as static state. setKeyStringDic applies a server-sent list of
 * key/value pairs to these properties and to a few other singletons. initMoneyMode derives
 * Money_Pay_MODE locally from the SDK type and locale checks. SetCloseFunctions and
 * SetDisplayClose store lists that isFuncOpen and IsDisplayClose query later. Money_Pay_MODE can
 * be written both by initMoneyMode and by the MONEYPAYMODE key, so whichever runs last decides it.
 * Until the setters run, the query methods report every function open and nothing closed.
 */
using System;
using com.game.module;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using PCustomDataType;
  
public class GameConfig
{
    public static bool IsDebug
    {
        get;
        set;
    }

    public static int Money_Pay_MODE
    {
        get;
        private set;
    }

    public static bool IS_BANSHU;

    public static GOOGLE_PAY_MODE G_PAY_MODE
    {
        get;
        private set;
    }

    public static FUNCTION_MODE FuncMode
    {
        get;
        private set;
    }

    public static bool QQInviteFriend
    {
        get;
        private set;
    }

    public static bool IsOpenQuickTimeCheck
    {
        get;
        private set;
    }

    public static string CheckProgressStrings
    {
        get;
        private set;
    }

    public static bool CheckProgress
    {
        get;
        private set;
    }

    public static string SandboxPayMode
    {
        get;
        private set;
    }

    public static bool NoUploadError
    {
        get;
        private set;
    }

    public static string AliYun_Key = string.Empty;

    public static string AliYun_Psw = string.Empty;

    public static string AliYun_Bucket;

    public static string AliYun_endpoint;

    public static int IpayMoney = 0;
    public static string HeadIconSt;
    /// <summary>
    /// Applies each pair in list order. Keys with no matching case are ignored, and a repeated key
    /// overwrites the earlier value. Numeric values go through int.Parse, so a non-numeric or empty
    /// val throws and leaves the remaining pairs unapplied.
    /// </summary>
    public static void setKeyStringDic(List<PKeyString> item)
    {
        foreach (var pKeyString in item)
        {
            switch (pKeyString.key)
            {
                case (byte)GLOBAL_CONFIG_KEY.FUNC_MODE:
                    // The parsed integer is cast to the enum with no range check, so a number with
                    // no named member is stored as it is.
                    FuncMode = (FUNCTION_MODE)int.Parse(pKeyString.val);
                    break;
                case (byte) GLOBAL_CONFIG_KEY.BANSHU:
                    // Only the value 1 sets the flag; 0, 2 or any other number clears it.
                    IS_BANSHU = int.Parse(pKeyString.val) == 1;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.GOOGLE_PAY_MODE:
                    G_PAY_MODE = (GOOGLE_PAY_MODE)int.Parse(pKeyString.val);
                    break;
                case (byte)GLOBAL_CONFIG_KEY.QUICKTIME_CHECK_OPEN:
                    // Any nonzero value, negatives included, turns the check on, and only 0 turns
                    // it off; the QQINVITEFRIEND and NOUPLOAD_CLIENT_ERROR cases below follow the
                    // same rule.
                    IsOpenQuickTimeCheck = int.Parse(pKeyString.val) == 0 ? false : true;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.CHECK_PROGRESS_OPEN:
                    // Here presence decides rather than a number: any non-empty string enables the
                    // check and the raw string is kept as well. The flag is also copied to
                    // Main.CheckProgressNextFrame, so that value changes on this call.
                    CheckProgress = !string.IsNullOrEmpty(pKeyString.val);
                    CheckProgressStrings = pKeyString.val;
                    Main.CheckProgressNextFrame = CheckProgress;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.COMMONAUTHKEY:
                    // An empty value leaves the key already held by LoginMode unchanged instead of
                    // clearing it.
                    if (!string.IsNullOrEmpty(pKeyString.val))
                    {
                        
                        Singleton<LoginMode>.Instance.commonAuthKey = pKeyString.val;
                    }
                    break;
                case (byte)GLOBAL_CONFIG_KEY.QQINVITEFRIEND:
                    QQInviteFriend = int.Parse(pKeyString.val) == 0 ? false : true;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.SANDBOX_PAY_MODE:
                    SandboxPayMode = pKeyString.val;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.NOUPLOAD_CLIENT_ERROR:
                    NoUploadError = int.Parse(pKeyString.val) == 0 ? false : true;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.ALIYUN_KEY:
                    AliYun_Key = pKeyString.val;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.ALIYUN_PSW:
                    AliYun_Psw = pKeyString.val;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.ALIYUN_BUCKET:
                    AliYun_Bucket = pKeyString.val;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.ALIYUN_ENDPOINT:
                    AliYun_endpoint = pKeyString.val;
                    break;
                case (byte)GLOBAL_CONFIG_KEY.SERVERUPDATEVERSION:
                    // ushort.Parse throws for values outside 0 to 65535, for example 70000, which
                    // also stops the remaining pairs from being applied.
                    Singleton<LoginMode>.Instance.ServerUpdateVersion = ushort.Parse(pKeyString.val);
                    break;
                case (byte)GLOBAL_CONFIG_KEY.MONEYPAYMODE:
                    // If this pair arrives after initMoneyMode has run, it overrides the mode that
                    // initMoneyMode computed.
                    Money_Pay_MODE = int.Parse(pKeyString.val); 
                    break;
                case (byte)GLOBAL_CONFIG_KEY.IPAYMONEY:
                    IpayMoney = int.Parse(pKeyString.val); 
                    break;
                case (byte)GLOBAL_CONFIG_KEY.HEADICONST:
                    HeadIconSt = pKeyString.val; 
                    break;
            }
        }
    }

    //是否指定功能是关闭
    private static List<ushort> closeFuncList;
    /// <summary>
    /// 是否指定功能是关闭
    /// </summary>
    /// <param name="func_id">功能id</param>
    public static bool isFuncOpen(long func_id)
    {
        // A null list means no function is closed. The id is narrowed to ushort before the lookup,
        // so only its low 16 bits count: 65537 is looked up as 1.
        if(closeFuncList != null && closeFuncList.Contains((ushort)func_id))
        {
            return false;		
        }	
        return true;	
    }

    /// <summary>
    /// 在BaseLogic OnInstantiate这个方法里执行， 执行时机不能太晚
    /// </summary>
    public static void initMoneyMode()
    {
        // The branches are tested in order and the first match wins, so an SDK type listed here
        // gets 1000 even if a later locale check would also be true. Anything matched by no branch
        // falls through to 0.
        if (Main.MySDKManager.SDKType == "000401"
            || "000403" == Main.MySDKManager.SDKType
            || "000402" == Main.MySDKManager.SDKType
            || "290401" == Main.MySDKManager.SDKType 
              )
        {
            Money_Pay_MODE = 1000;

        }else if (Main.MySDKManager.SDKType == "290003")
        {
            Money_Pay_MODE = 1100;
        }
        else if (GameConst.IsXinmaZh())
        {
            Money_Pay_MODE = 6000;
        }
        else if (Main.MySDKManager.SDKType == "200001"
             || "200002" == Main.MySDKManager.SDKType
             || "200003" == Main.MySDKManager.SDKType
             || GameConst.IsYueyu())
        {
            Money_Pay_MODE = 7000;
        }
        else if (GameConst.IsThai())
        {
            Money_Pay_MODE = 8000;
        }
        else if (GameConst.IsXinmaEn() || GameConst.IsBeimeiEn())
        {
            Money_Pay_MODE = 9400;
        }
        else if (Main.MySDKManager.SDKType == "004001"
            || "004002" == Main.MySDKManager.SDKType
            || "004003" == Main.MySDKManager.SDKType)
        {
            Money_Pay_MODE = 9600;
        }
        else
        {
            Money_Pay_MODE = 0;
        }
    }

    private static List<PDisplayClose> listDisplayClose;
    /// <summary>
    /// Stores the list reference as given. A null list makes IsDisplayClose return false for every
    /// id.
    /// </summary>
    internal static void SetDisplayClose(List<PDisplayClose> list)
    {
        listDisplayClose = list;
    }

    /// <summary>
    /// Returns true when any entry of the given type lists the id. Several entries may share a
    /// type, and every one of them is searched before false is returned.
    /// </summary>
    public static bool IsDisplayClose(uint id, DisplayCloseType type)
    {
        if (listDisplayClose == null)
            return false;
        foreach (PDisplayClose displayClose in listDisplayClose)
        {
            if (displayClose.type == (byte)type)
            {
                foreach (uint id1 in displayClose.list)
                {
                    if (id1 == id)
                        return true;
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the closed-function list by reference; isFuncOpen reads whatever list is stored
    /// here on each call.
    /// </summary>
    public static void SetCloseFunctions(List<ushort> list)
    {
        closeFuncList = list;
    }
}
