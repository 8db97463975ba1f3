namespace Assets.Scripts.com.game.module.MagicLoop
{
  /// <summary>
    /// 解锁类型
  /// </summary>
    public enum MAGIC_LOOP_UNLOCK_TYPE
    {
        /// <summary>
        /// 等级解锁
        /// </summary>
        LEVEL = 1,
        /// <summary>
        /// 成就解锁
        /// </summary>
        ACHIEVE = 2
    }
}
