/*
 * Defines the numeric read-status and attachment-status codes for mail, and an attachment item
 * count of 4.
 */
namespace com.game.module.Mail
{
    public class MailConst
    {
        public enum readStatus
        {
            AleadyRead = 0,
            UnRead = 1
        }

        public enum attachStatus
        {
            HasNoAttachment = 0,
            HasAttachment = 1,
            HasGetAttachment = 2,
        }

        public const int ATTACHITEM_COUNT = 4;
    }
}
