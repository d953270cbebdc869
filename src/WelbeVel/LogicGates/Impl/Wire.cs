/*
 * One-input gate whose output is a copy of its input.
 */
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates.Impl
{
    public class Wire : BaseLogicGate
    {
        public Wire() : base(1) { }

        public override byte Validate()
        {
            return _output = _inputs[0];
        }

    }
}
