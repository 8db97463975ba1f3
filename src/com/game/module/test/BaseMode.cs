namespace com.game.module.test
{
    /// <summary>
    /// A module's data holder: views listen on dataUpdated (and dataUpdatedWithParam) and the mode
    /// raises them with an update code when its data changes.
    /// </summary>
    public class BaseMode<T> : Singleton<T> where T : new()
    {
        public event DataUpateHandler dataUpdated;
        public event DataUpateHandlerWithParam dataUpdatedWithParam;

        /// <summary>
        /// Whether the module has something for the player to act on (the red dot on its entry).
        /// </summary>
        public virtual bool ShowTips { get; set; }

        public void DataUpdate(int code)
        {
            if (dataUpdated != null)
            {
                dataUpdated(this, code);
            }
        }

        public void DataUpdateWithParam(int code, object param = null)
        {
            if (dataUpdatedWithParam != null)
            {
                dataUpdatedWithParam(this, code, param);
            }
        }
    }
}
