/// <summary>
/// The type column of the title table; the values match TitleView.SubViewType.
/// </summary>
public enum eTitleDispType
{
    BATTLE = 6, // TitleView.SubViewType.daluandou
}
