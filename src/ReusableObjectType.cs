/// <summary>
/// Enumerates reusable object kinds; Point is the only one.
/// </summary>
public enum ReusableObjectType
{
    Point
}
