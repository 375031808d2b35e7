/// <summary>
/// Six shape categories, with implicit integer values 0 to 5 in declared order.
/// </summary>
public enum ShapeType
{
    Classic,
    Join,
    Symmetrical,
    Voxel,
    Worm,
    Token
};
