namespace com.game.module.Mail
{
    /// <summary>
    /// Starts at 1, so a default of 0 matches no mail type.
    /// </summary>
    public enum MailType
    {
        mail = 1,              //邮件
        flower = 2,            //献花
        guild = 3,             //工会
        gongGao = 4            //公告
    }
}
