namespace WelbeVel.LogicGates.Api
{
    /// <summary>
    /// A gate that takes its inputs one by one and gives its output on Validate.
    /// </summary>
    public interface ILogicGate
    {
        void AddInput(byte input);

        byte Validate();
    }
}
