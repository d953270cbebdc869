/// <summary>
/// Binds the outcome of gates to a reward.
/// </summary>
public interface IBinder
{
    void Apply();
    bool Validate();
}
