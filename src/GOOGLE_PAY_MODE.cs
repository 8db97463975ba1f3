/// <summary>
/// Google Pay modes 1 to 3; no member is zero, the enum's default.
/// </summary>
public enum GOOGLE_PAY_MODE
{
	NORMAL = 1,       
	Contain_Other = 2, 
    ONLY_OTHER = 3 
}
