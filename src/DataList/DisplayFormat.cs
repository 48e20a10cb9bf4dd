/*
 * Declares display format options and the Modbus read function codes.
 */
namespace DataList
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

    /// <summary>
    /// Member values equal the Modbus protocol's function code numbers.
    /// </summary>
    public enum FunctionCode
    {
        ReadCoilStatus = 1,
        ReadInputStatus = 2,
        ReadHoldingRegister = 3,
        ReadInputRegister = 4,
    }
}
