using System;
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates
{
    /// <summary>
    /// This class is used for testing purposes
    /// </summary>
    public class Tester
    {
        /// <summary>
        /// Each method builds a new gate per call, so no state is shared between tests.
        /// </summary>
        public Tester() { }
        /// Built a AND gate with the automatic input array
        /// This method requires the array size to be known beforehand or kept small. Otherwise a lot Memory is consumed.
        public byte ValidateANDWithInputArray(byte input1, byte input2)
        {
            //Add inputs via Array notation
            byte[] inputs = new byte[2];
            // The array is filled before the gate is created, so the gate starts with both inputs
            // set.
            inputs[0] = input1;
            inputs[1] = input2;
            //Creates LogicGate via the array initialization
            ILogicGate gate = LogicGateFactory.GetLogicGate(GateTypes.AND, inputs);
            return gate.Validate();
        }

        /// Build an AND gate via input add method.
        public byte ValidateANDWithAddInput(byte input1, byte input2)
        {
            //Creates LogicGate and set its input size to so it does not need to increase
            ILogicGate gate = LogicGateFactory.GetLogicGate(GateTypes.AND, 2);

            //Or you can set the inputs via AddInput()-method.
            gate.AddInput(input1);
            // The second AddInput fills the last slot of a gate sized 2.
            gate.AddInput(input2);

            return gate.Validate();
        }

        /// Build a large scale AND Gate
        /// Note. You need to specify the size of the LogicGate beforehead or let it expand itself when needed.
        /// please consider the specifyed size might grow to large resulting a memory consuption.
        /// You dont want the size to grow to 600MB.
        public byte ValidateANDWithAddInputWithoutSettingSize(byte input1, byte input2)
        {
            //Creates LogicGate. Because no size is set. It will first asume arraySize = 2.
            //Note. this can produce IndexOutOfBoundsExceptions if you keep adding inputs
            ILogicGate gate = LogicGateFactory.GetLogicGate(GateTypes.AND);

            //Or you can set the inputs via AddInput()-method.
            gate.AddInput(input1);
            // Only two inputs are added here, within the size the comment says the factory assumes
            // by default.
            gate.AddInput(input2);

            return gate.Validate();
        }

        /// Builds a larger scale AND gate for inputs of 3-4-5 and higher.
        /// Note. You need to specify the size and cache it or let the gate grow when needed.
        public byte ValidateANDWithSettingSizeToHigherThen2(byte input1, byte input2, int size)
        {//Creates LogicGate for the given number of inputs. Because you set the size.
            //You can create a variabel and cache it. Not shown in this method
            ILogicGate gate = LogicGateFactory.GetLogicGate(GateTypes.AND, size);

            //Or you can set the inputs via AddInput()-method.
            gate.AddInput(input1);
            // Only two inputs are added regardless of size, so any slots above 2 stay unset when
            // Validate runs.
            gate.AddInput(input2);

            return gate.Validate();
        }

        /// <summary>
        /// Delegates to SequencValidator, so the same rules apply: fewer than two inputs give 0.
        /// </summary>
        public byte TestSequence(GateTypes[] gateTypes, byte[] inputs)
        {
            SequencValidator sequencValidator = new SequencValidator();
            return sequencValidator.Validate(gateTypes, inputs);
        }
    }
}
