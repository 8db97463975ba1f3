public enum PkResult
{
	/// <summary>
	/// IFail is 0, so an unset result reads as a failure.
	/// </summary>
	IFail = 0,  //挑战失败
	Iwin = 1    //挑战成功
}
