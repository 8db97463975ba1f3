namespace com.game.Public.Confirm
{
    /// <summary>
    /// The alert kinds by the command an alert is opened with.
    /// </summary>
    public class AlertType
    {
        public const string OK_CANCEL = ConfirmCommands.OK_CANCEL;
    }
}
