/// <summary>
/// Enumerates two values: None as 0 and Numbers as 1.
/// </summary>
public enum TextConstraint
{
    None = 0,
    Numbers = 1
}
