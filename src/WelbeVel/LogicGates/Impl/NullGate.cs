/*
 * Gate whose Validate always sets _output to 0, whatever the inputs.
 */
namespace WelbeVel.LogicGates.Impl {
    public class NullGate : BaseLogicGate {

        public NullGate() { }

        public override byte Validate() {
            return _output = 0;
        }
    }
}
