/*
 * Names the logic gate kinds, with WIRE and NULL alongside six gates.
 */
namespace WelbeVel.LogicGates.Api
{
    public enum GateTypes
    {
        AND,
        NAND,
        NOR,
        OR,
        XNOR,
        XOR,
        WIRE,
        NULL
    }
}
