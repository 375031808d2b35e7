/// <summary>
/// Three difficulty settings, ordered Low, Medium, High with implicit values 0 to 2.
/// </summary>
public enum Difficulty
{
    Low,
    Medium,
    High
};
