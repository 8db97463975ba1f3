/// <summary>
/// Internal grid cell states with implicit values 0 to 3.
/// </summary>
internal enum GridState
{
	closed,
	opened,
	right_flag,
	fault_flag
}
