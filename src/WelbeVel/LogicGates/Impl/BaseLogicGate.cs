/*
 * Base for logic gates that collect byte inputs into a fixed-size array and leave computing the
 * output to the subclass's Validate.
 */
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates.Impl {
    public abstract class BaseLogicGate : ILogicGate {
        public const int DEFAULT_SIZE = 2;

        protected byte[] _inputs;
        protected byte _output;
        protected int _count;

        public BaseLogicGate() : this(DEFAULT_SIZE) { /*Jumper for the default size constant*/ }
        /// <summary>
        /// Stores the caller's array itself, and _count starts at 0, so AddInput overwrites it from
        /// index 0.
        /// </summary>
        public BaseLogicGate(byte[] inputs) { _inputs = inputs; }

        public BaseLogicGate(int size) {
            _inputs = new byte[size];
            for (int i = 0; i < _inputs.Length; i++) {
                _inputs[i] = 0;
            }
        }

        public byte[] Inputs { get { return _inputs; } }
        public int Count { get { return _count; } }
        public byte Output { get { return _output; } }

        /// <summary>
        /// Once the array is full, inputs are ignored: at the default size of 2, a third call
        /// changes nothing.
        /// </summary>
        public void AddInput(byte input) {
            if (_count >= _inputs.Length) {
                return;
            }

            _inputs[_count] = input;
            _count++;
        }

        public abstract byte Validate();
    }
}
