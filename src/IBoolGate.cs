/// <summary>
/// A condition that can be switched on and off and tells whether it holds.
/// </summary>
public interface IBoolGate
{
    bool Active { get; set; }

    bool Validate();
}
