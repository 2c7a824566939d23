/// <summary>
/// Three values, atLeg, atBody and none, stored as integers zero through two.
/// </summary>
public enum pos
{
    atLeg = 0,
    atBody = 1,
    none = 2
}
