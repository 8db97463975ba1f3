/// <summary>
/// Function ids named for the tutorials, the same ids as GameConfig.isFuncOpen and the guide limit
/// table take.
/// </summary>
public class Who
{
    public enum FUNCTION_OPEN_NEW
    {
        BAOWUZHURONG = 100, // the treasure marking tab (TrumpOperationView tog_mark)
        ZIFU = 108, // the experience entry 108 (ExperienceItem.CheckIsOpen)
    }
}
