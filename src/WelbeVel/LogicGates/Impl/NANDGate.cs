/*
 * NAND gate over the first two inputs: Validate gives 0 only when both equal exactly 1, so inputs
 * 1 and 2 give 1.
 */
namespace WelbeVel.LogicGates.Impl {
    public class NANDGate : BaseLogicGate {

        public NANDGate() { }

        public NANDGate(int size) : base(size) { }

        public NANDGate(byte[] inputs) : base(inputs) { }       

        public override byte Validate() {
            return _output = (_inputs[0] != 1 || _inputs[1] != 1) ? (byte)1 : (byte)0;
        }
    }
}
