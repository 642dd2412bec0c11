/// <summary>
/// Four movement directions, numbered 1 to 4 rather than from 0.
/// </summary>
public enum InVRMoveDir
{
    UP = 1,
    DOWN = 2,
    LEFT = 3,
    RIGHT = 4
};
