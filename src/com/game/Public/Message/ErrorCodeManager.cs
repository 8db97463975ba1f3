/*
 * Turns server error codes into messages for the player: code 5 opens a confirm alert, code 4
 * opens a panel, and every other code is looked up in the error-code table and shown through
 * MessageManager.
 */
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using System.Globalization;
using com.game.Public.Confirm;
using com.game.module.test;

namespace com.game.Public.Message
{
	/// <summary>
	/// 错误码提示管理器
	/// </summary>
	public class ErrorCodeManager
	{
		
		/// <summary>
		/// 服务器定死的
		/// </summary>
		public const ushort ErrorCodeNoDaim = 5;	//体力不足
		public const ushort ErrorCodeGold = 4;	//钱不足

		/// <summary>
		/// 显示错误码
		/// </summary>
		/// <param name="errorCode"></param>
		public static void ShowError(int errorCode)
		{
			if(errorCode == ErrorCodeNoDaim)
			{
                // The confirm action closes all views before opening guide 41.
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ErrorCodeManager_100"), 
				"BUY_VIGOUR",   () => {
                    ViewManager.CloseAllView(false, null);
					//体力不足时点击确定按钮
					UIGuideConst.openByUIGuideID(41, null);
				}, LanguageManager.GetWord("ErrorCodeManager_200"),null,LanguageManager.GetWord("ErrorCodeManager_300"));
				return;
			}
			if(errorCode == ErrorCodeGold) {
				Singleton<CommonMode>.Instance.OpenPanel(140); //钱不足
				return;
			}
			// The int reaches the table as a uint through its invariant text form; an unknown code
			// shows its number, for example 77 gives "Errorcode 77 is not defined".
			SysErrorCodeVo codeVo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
			string result = string.Empty;
			if(codeVo == null)	//找不到对应的码显示传过来的码对应的信息
			{
				result = string.Format("Errorcode {0} is not defined", errorCode);
			}else {
				result = codeVo.desc;
			}
			MessageManager.ShowError(result);
		}

		public static void ShowError(string result)
		{
			MessageManager.ShowError(result);
		}

		public static string GetErrorDesc (ushort errorCode)
		{
			SysErrorCodeVo codeVo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
			// Unlike ShowError, a missing entry yields an empty string rather than placeholder
			// text.
			if(codeVo == null)	//找不到对应的码显示传过来的码对应的信息
			{
				return string.Empty;
			}
			return codeVo.desc;
		}
	}
}
