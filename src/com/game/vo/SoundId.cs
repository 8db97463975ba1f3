namespace com.game.vo
{
    /// <summary>
    /// Ids of UI sounds (SoundMgr.PlayUIAudio) named in code.
    /// </summary>
    public static class SoundId
    {
        public const string SOUND_ID_3023 = "3023";
        public const string SOUND_ID_3024 = "3024";
        public const string SOUND_ID_3025 = "3025";
    }
}
