using System.Collections.Generic;
using WelbeVel.LogicGates.Api;



namespace WelbeVel.LogicGates
{
    /// <summary>
    /// Folds a list of bits left to right through a matching list of two-input gates and returns
    /// the final bit.
    /// </summary>
    public class SequencValidator
    {
        public SequencValidator() { }

        /// <summary>
        /// Validates a boolean sequence like
        ///  1-> AND -> 0-> OR -> 1
        /// with two inputs and an array of gates used. For input starts with  "1 AND 0 OR 1".
        /// Because there is a 1 and a 0 on input and there are AND and OR  gates used.
        /// </summary>
        /// <param name="gateTypes">Mode of operation. The logicgate is used for.</param>
        /// <param name="inputs">List of inputs used (first 2)</param>
        /// <returns>Output of the validator</returns>
        public byte Validate(GateTypes[] gateTypes, byte[] inputs)
        {
            // Fewer than two inputs give no gate to evaluate, so the result is 0.
            if (inputs.Length <= 1)
            {
                return 0;
            }

            byte result = 0;
            GateTypes currentMode = GateTypes.NULL;
            int numGate = 0;
            // With no gate list, every step uses GateTypes.NULL, one entry per input.
            if (gateTypes == null || gateTypes.Length == 0)
            {
                gateTypes = new GateTypes[inputs.Length];
                for (int i = 0; i < gateTypes.Length; i++)
                {
                    gateTypes[i] = currentMode;
                }
            }
            // Index 1 is skipped because the first step already consumed inputs[0] and inputs[1].
            for (int i = 0; i < inputs.Length; i++)
            {
                /// Handle first 2 inputs.
                if (i == 0)
                {
                    // Gate k combines the running result with inputs[k+1], so n inputs use n-1
                    // gates. For 1,0,1 with AND, OR: AND(1,0)=0, then OR(0,1)=1.
                    currentMode = gateTypes[numGate];
                    result = Result(currentMode, inputs[i], inputs[i + 1]);
                    numGate++;
                }
                /// Handle first next input after the 2 first inputs.
                if (i > 1 && i != inputs.Length)
                {
                    currentMode = gateTypes[numGate];
                    result = Result(currentMode, result, inputs[i]);
                    numGate++;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh gate for each step, so no inputs carry over between steps.
        /// </summary>
        private byte Result(GateTypes gateType, byte input1, byte input2)
        {
            ILogicGate gate = LogicGateFactory.GetLogicGate(gateType);
            gate.AddInput(input1);
            gate.AddInput(input2);
            return gate.Validate();
        }
    }
}
