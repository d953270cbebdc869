/*
 * Exclusive-or gate that reads only the first two inputs, so 1 and 0 give 1, while 1 and 1 give 0.
 */
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates.Impl
{
    public class XORGate : BaseLogicGate
    {
        public XORGate() { }
        public XORGate(int size) : base(size) { }
        public XORGate(byte[] inputs) : base(inputs) { }



        public override byte Validate()
        {

            return _output = (byte)(_inputs[0] ^ _inputs[1]);
        }
    }


}
