/// <summary>
/// Declares no members, so any type can implement it without code.
/// </summary>
public interface IAdsmMechanism
{
}
