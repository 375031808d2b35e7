/// <summary>
/// Five level variants; members take implicit integer values 0 to 4 in declared order.
/// </summary>
public enum LevelType
{
    Match,
    Join,
    MatchFast,
    MatchMorph,
    JoinMorph,
};
