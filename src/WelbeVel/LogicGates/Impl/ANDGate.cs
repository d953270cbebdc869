/*
 * AND gate: Validate reads only _inputs[0] and _inputs[1] and stores their bitwise AND in _output,
 * so 1 and 3 give 1.
 */
namespace WelbeVel.LogicGates.Impl {
    public class ANDGate : BaseLogicGate {

        public ANDGate() { }

        public ANDGate(int size) : base(size) { }

        public ANDGate(byte[] inputs) : base(inputs) { }        

        public override byte Validate() {
            return _output = (byte)(_inputs[0] & _inputs[1]);
        }
    }
}
