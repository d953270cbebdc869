/*
 * NOR gate over the first two inputs: Validate gives 1 only when both are 0, and any nonzero
 * value, such as 2, counts as set.
 */
namespace WelbeVel.LogicGates.Impl {
    public class NORGate : BaseLogicGate {

        public NORGate() { }

        public NORGate(int size) : base(size) { }

        public NORGate(byte[] inputs) : base(inputs) { }

        public override byte Validate() {
            return _output = (_inputs[0] != 0 || _inputs[1] != 0) ? (byte)0 : (byte)1;
        }
    }
}
