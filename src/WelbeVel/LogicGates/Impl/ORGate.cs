/*
 * OR gate over _inputs[0] and _inputs[1] using bitwise OR, so inputs 1 and 2 yield 3, not 1.
 */
namespace WelbeVel.LogicGates.Impl {
    public class ORGate : BaseLogicGate {

        public ORGate() { }

        public ORGate(int size) : base(size) { }

        public ORGate(byte[] inputs) : base(inputs) { }

        public override byte Validate() {
            return _output = (byte)(_inputs[0] | _inputs[1]);
        }
    }
}
