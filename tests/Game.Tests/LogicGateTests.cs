/*
 * Checks the logic gates: every gate type from LogicGateFactory against rows of its truth table,
 * the Tester samples, and SequencValidator, which folds a list of gates over a byte sequence.
 * Gates take inputs through AddInput and return 0 or 1 from Validate.
 */
using WelbeVel.LogicGates;
using WelbeVel.LogicGates.Api;
using Xunit;

public class LogicGateTests : GameTest
{
    [Fact]
    public void LogicGates_TesterSamplesBuildGatesAndFoldASequence()
    {
        var tester = new Tester();

        // Each Tester method builds a gate in a different way, through an input array, through
        // AddInput with or without a size, or with a size above two, and returns the gate's
        // result.
        Assert.Equal(1, tester.ValidateANDWithInputArray(1, 1));
        Assert.Equal(0, tester.ValidateANDWithAddInput(1, 0));
        Assert.Equal(1, tester.ValidateANDWithAddInputWithoutSettingSize(1, 1));
        Assert.Equal(1, tester.ValidateANDWithSettingSizeToHigherThen2(1, 1, 5));
        // AND(1,0)=0, then OR(0,1)=1.
        Assert.Equal(1, tester.TestSequence(new[] { GateTypes.AND, GateTypes.OR }, new byte[] { 1, 0, 1 }));
    }

    [Theory]
    [InlineData(GateTypes.AND, 0, 0, 0)]
    [InlineData(GateTypes.AND, 1, 0, 0)]
    [InlineData(GateTypes.AND, 1, 1, 1)]
    [InlineData(GateTypes.NAND, 0, 0, 1)]
    [InlineData(GateTypes.NAND, 0, 1, 1)]
    [InlineData(GateTypes.NOR, 0, 0, 1)]
    [InlineData(GateTypes.NOR, 0, 1, 0)]
    [InlineData(GateTypes.NOR, 1, 1, 0)]
    [InlineData(GateTypes.OR, 0, 1, 1)]
    [InlineData(GateTypes.OR, 1, 1, 1)]
    [InlineData(GateTypes.XNOR, 0, 0, 1)]
    [InlineData(GateTypes.XNOR, 1, 1, 1)]
    [InlineData(GateTypes.XOR, 0, 0, 0)]
    [InlineData(GateTypes.XOR, 0, 1, 1)]
    [InlineData(GateTypes.XOR, 1, 1, 0)]
    [InlineData(GateTypes.WIRE, 1, 0, 1)]
    [InlineData(GateTypes.WIRE, 0, 1, 0)]
    [InlineData(GateTypes.NULL, 1, 1, 0)]
    public void LogicGates_EachGateFollowsItsTruthTable(GateTypes type, byte a, byte b, byte expected)
    {
        // WIRE returns its first input and NULL returns 0 whatever it gets, as the last three rows
        // show.
        ILogicGate gate = LogicGateFactory.GetLogicGate(type);
        gate.AddInput(a);
        gate.AddInput(b);

        Assert.Equal(expected, gate.Validate());
    }

    [Fact]
    public void SequencValidator_FoldsEachInputIntoTheRunningResultInOrder()
    {
        var validator = new SequencValidator();

        // AND(1,1)=1, XOR(1,0)=1, NAND(1,1)=0
        Assert.Equal(0, validator.Validate(new[] { GateTypes.AND, GateTypes.XOR, GateTypes.NAND }, new byte[] { 1, 1, 0, 1 }));
        // OR(0,0)=0, NOR(0,0)=1
        Assert.Equal(1, validator.Validate(new[] { GateTypes.OR, GateTypes.NOR }, new byte[] { 0, 0, 0 }));
    }

    [Fact]
    public void SequencValidator_GivesZeroForTooFewInputsOrNoGates()
    {
        var validator = new SequencValidator();

        // A sequence needs at least two inputs; a single input, a null gate list or an empty gate
        // list each give 0 rather than throwing.
        Assert.Equal(0, validator.Validate(new[] { GateTypes.WIRE }, new byte[] { 1 }));
        Assert.Equal(0, validator.Validate(null, new byte[] { 1, 1, 1 }));
        Assert.Equal(0, validator.Validate(new GateTypes[0], new byte[] { 1, 1 }));
    }
}
