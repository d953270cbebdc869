using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates.Impl
{
    /// <summary>
    /// Outputs 1 when the first two inputs are equal and 0 when they differ. Only inputs 0 and 1
    /// are compared.
    /// </summary>
    public class XNORGate : BaseLogicGate
    {
        public XNORGate() { }
        public XNORGate(int size) : base(size) { }
        public XNORGate(byte[] inputs) : base(inputs) { }


        public override byte Validate()
        {
            //Example purpose only. May not be correct with any number of inputs.
            return _output = _inputs[0] != _inputs[1] ? (byte)0 : (byte)1;

        }

    }

}
