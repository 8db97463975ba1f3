namespace com.u3d.bases
{
    /// <summary>Whom a monster hates (Hatred.type).</summary>
    public class TarGetType
    {
        public const int PLAYER = 0;
        public const int PET = 1;
    }
}
