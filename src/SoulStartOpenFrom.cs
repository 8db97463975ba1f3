/// <summary>
/// Opening sources: bag is 1, sudoku is 2; zero is undefined.
/// </summary>
public enum SoulStartOpenFrom
{
    bag=1,
    sudoku=2
}
