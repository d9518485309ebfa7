public enum NumAlignmnet
{
    Left,
    Mid,
    Right
}
