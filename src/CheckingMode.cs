/// <summary>
/// What a HitBox compares on the other collider: its tag, one of a list of tags, or its layer.
/// </summary>
public enum CheckingMode
{
    Tag,
    MultipleTags,
    Layer
}
