/*
 * Chat input modes; NONE is 0, then text, sound and LABA.
 */
namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 聊天按钮类型
    /// </summary>
    public enum ChatInputType
    {
        NONE,
        INPUT_TYPE_TEXT,
        INPUT_TYPE_SOUND,
        INPUT_TYPE_LABA 
         
    } 
}
