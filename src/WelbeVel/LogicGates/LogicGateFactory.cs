/*
 * Builds logic gate objects from a GateTypes value, an optional input count and an optional byte
 * array of inputs. The three public overloads all funnel into one private switch and use NOT_USED
 * (-1) to mark a missing size. Each gate helper then picks a constructor: an explicit size wins,
 * otherwise the inputs array is used if given, otherwise the parameterless constructor. WIRE
 * ignores both arguments, and any other type yields a NullGate.
 */
using WelbeVel.LogicGates.Api;
using WelbeVel.LogicGates.Impl;

namespace WelbeVel.LogicGates
{
    public static class LogicGateFactory
    {
        /// <summary>
        /// Marks that no size was given. Passing -1 to the size overload therefore behaves like the
        /// parameterless one.
        /// </summary>
        public const int NOT_USED = -1;

        public static ILogicGate GetLogicGate(GateTypes gateType, byte[] inputs)
        {
            return GetLogicGate(gateType, NOT_USED, inputs);
        }

        public static ILogicGate GetLogicGate(GateTypes gateType, int size)
        {
            return GetLogicGate(gateType, size, null);
        }

        public static ILogicGate GetLogicGate(GateTypes gateType)
        {
            return GetLogicGate(gateType, NOT_USED, null);
        }

        /// <summary>
        /// Examples: (AND, 3) gives new ANDGate(3); (OR, inputs) gives new ORGate(inputs); (XOR)
        /// gives new XORGate().
        /// </summary>
        private static ILogicGate GetLogicGate(GateTypes gateType, int size, byte[] inputs)
        {
            switch (gateType)
            {
                case GateTypes.AND:
                    return GetANDGate(size, inputs);

                case GateTypes.NAND:
                    return GetNANDGate(size, inputs);

                case GateTypes.NOR:
                    return GetNORGate(size, inputs);

                case GateTypes.OR:
                    return GetORGate(size, inputs);

                case GateTypes.XNOR:
                    return GetXNORGate(size, inputs);

                case GateTypes.XOR:
                    return GetXORGate(size, inputs);

                case GateTypes.WIRE:
                    return GetWire();

                default:
                    return new NullGate();
            }
        }

        /// <summary>
        /// When a size is given, the inputs array is ignored even if it is not null. The five
        /// helpers below follow the same rule.
        /// </summary>
        private static ILogicGate GetANDGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new ANDGate() : new ANDGate(inputs);
            return new ANDGate(size);
        }

        private static ILogicGate GetNANDGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new NANDGate() : new NANDGate(inputs);
            return new NANDGate(size);
        }

        private static ILogicGate GetNORGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new NORGate() : new NORGate(inputs);
            return new NORGate(size);
        }

        private static ILogicGate GetORGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new ORGate() : new ORGate(inputs);
            return new ORGate(size);
        }

        private static ILogicGate GetXNORGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new XNORGate() : new XNORGate(inputs);
            return new XNORGate(size);
        }

        private static ILogicGate GetXORGate(int size, byte[] inputs = null)
        {
            if (size == NOT_USED)
                return inputs == null ? new XORGate() : new XORGate(inputs);
            return new XORGate(size);
        }

        private static ILogicGate GetWire()
        {
            return new Wire();
        }
    }
}
