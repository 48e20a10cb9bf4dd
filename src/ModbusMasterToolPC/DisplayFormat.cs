/*
 * Lists value display formats: hex, signed and unsigned integers, and float.
 */
namespace ModbusMasterToolPC
{
    public enum DisplayFormat
    {
        Hex,
        Int16,
        UInt16,
        Long,
        ULong,
        Float
    }
}
