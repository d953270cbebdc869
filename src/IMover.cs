/// <summary>
/// Something that moves along a line at a speed that callers raise, lower or zero.
/// </summary>
public interface IMover
{
    LineMovementState State { get; set; }
    float Speed { get; }
    void Accelerate(float multiplier = 1);
    void Brake(float multiplier = 1);
    void Stop(float multiplier = 1);
    void Release();
}
