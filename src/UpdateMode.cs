/// <summary>
/// The frame loop in which an animation component pushes its values.
/// </summary>
public enum UpdateMode
{
    Update,
    FixedUpdate,
    LateUpdate
}
