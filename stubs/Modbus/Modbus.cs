// Stand-in for the NModbus library, which no package registry here serves. It holds only the
// members that the program calls and does the real Modbus TCP work over the client's stream.
using System;
using System.IO;
using System.Net.Sockets;
using Modbus.IO;

namespace Modbus
{
    /// <summary>
    /// An exception reply from the slave: function code | 0x80 and the exception code.
    /// </summary>
    public class SlaveException : Exception
    {
        /// <summary>
        /// Only the exception code is kept here; the NModbus class also exposes the slave address
        /// and function code of the reply.
        /// </summary>
        public SlaveException(byte code) : base("Slave exception code " + code)
        {
            SlaveExceptionCode = code;
        }

        public byte SlaveExceptionCode { get; private set; }
    }
}

namespace Modbus.IO
{
    /// <summary>
    /// Frames a PDU with the MBAP header, sends it and reads the reply that matches it.
    /// </summary>
    public class ModbusTransport : IDisposable
    {
        private readonly TcpClient client;
        private ushort transactionId;

        public ModbusTransport(TcpClient client)
        {
            this.client = client;
            client.ReceiveTimeout = 2000;
            client.SendTimeout = 2000;
        }

        /// <summary>
        /// This makes one attempt and throws on the first error, whereas the NModbus transport
        /// retries a failed request (Retries, default 3) before throwing.
        /// </summary>
        public byte[] Request(byte slaveAddress, byte[] pdu)
        {
            NetworkStream stream = client.GetStream();
            transactionId++;
            byte[] frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(transactionId >> 8);
            frame[1] = (byte)transactionId;
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = slaveAddress;
            Buffer.BlockCopy(pdu, 0, frame, 7, pdu.Length);
            stream.Write(frame, 0, frame.Length);

            byte[] header = ReadExactly(stream, 7);
            int length = (header[4] << 8) | header[5];
            if (((header[0] << 8) | header[1]) != transactionId || header[2] != 0 || header[3] != 0 || header[6] != slaveAddress || length < 3)
                throw new IOException("Invalid response header.");
            byte[] reply = ReadExactly(stream, length - 1);
            if (reply[0] == (pdu[0] | 0x80))
                throw new SlaveException(reply[1]);
            if (reply[0] != pdu[0])
                throw new IOException("Response function code does not match the request.");
            return reply;
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new IOException("The connection was closed by the slave.");
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            client.Close();
        }
    }
}

namespace Modbus.Device
{
    public interface IModbusMaster : IDisposable
    {
        ModbusTransport Transport { get; }
        bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value);
        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);
        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }

    /// <summary>
    /// Modbus TCP master. Dispose closes the connection and leaves Transport null.
    /// </summary>
    public class ModbusIpMaster : IModbusMaster
    {
        private ModbusIpMaster(ModbusTransport transport)
        {
            Transport = transport;
        }

        public ModbusTransport Transport { get; private set; }

        public static ModbusIpMaster CreateIp(TcpClient tcpClient)
        {
            return new ModbusIpMaster(new ModbusTransport(tcpClient));
        }

        public bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(slaveAddress, 1, startAddress, numberOfPoints);
        }

        public bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(slaveAddress, 2, startAddress, numberOfPoints);
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 3, startAddress, numberOfPoints);
        }

        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 4, startAddress, numberOfPoints);
        }

        public void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value)
        {
            Write(slaveAddress, Pdu(5, coilAddress, value ? (ushort)0xFF00 : (ushort)0));
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            Write(slaveAddress, Pdu(6, registerAddress, value));
        }

        /// <summary>
        /// NModbus rejects null data or more than 123 values with an exception, but here any length
        /// is framed and sent.
        /// </summary>
        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            byte[] pdu = new byte[6 + data.Length * 2];
            Pdu(16, startAddress, (ushort)data.Length).CopyTo(pdu, 0);
            pdu[5] = (byte)(data.Length * 2);
            for (int i = 0; i < data.Length; i++)
            {
                pdu[6 + i * 2] = (byte)(data[i] >> 8);
                pdu[7 + i * 2] = (byte)data[i];
            }
            Write(slaveAddress, pdu);
        }

        public void Dispose()
        {
            if (Transport != null)
            {
                Transport.Dispose();
                Transport = null;
            }
        }

        /// <summary>
        /// No range check here; NModbus throws ArgumentException when numberOfPoints for coils or
        /// inputs is outside 1–2000.
        /// </summary>
        private bool[] ReadBits(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = Read(slaveAddress, functionCode, startAddress, numberOfPoints, (numberOfPoints + 7) / 8);
            bool[] bits = new bool[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                bits[i] = ((reply[2 + i / 8] >> (i % 8)) & 1) != 0;
            return bits;
        }

        /// <summary>
        /// No range check here; NModbus throws ArgumentException when numberOfPoints for registers
        /// is outside 1–125, while this sends any count.
        /// </summary>
        private ushort[] ReadRegisters(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = Read(slaveAddress, functionCode, startAddress, numberOfPoints, numberOfPoints * 2);
            ushort[] registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                registers[i] = (ushort)((reply[2 + i * 2] << 8) | reply[3 + i * 2]);
            return registers;
        }

        private byte[] Read(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints, int byteCount)
        {
            byte[] reply = Transport.Request(slaveAddress, Pdu(functionCode, startAddress, numberOfPoints));
            if (reply[1] != byteCount || reply.Length != 2 + byteCount)
                throw new IOException("Response byte count does not match the request.");
            return reply;
        }

        private void Write(byte slaveAddress, byte[] pdu)
        {
            byte[] reply = Transport.Request(slaveAddress, pdu);
            if (reply.Length < 5 || reply[1] != pdu[1] || reply[2] != pdu[2] || reply[3] != pdu[3] || reply[4] != pdu[4])
                throw new IOException("Response does not echo the write request.");
        }

        private static byte[] Pdu(byte functionCode, ushort address, ushort value)
        {
            return new byte[] { functionCode, (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value };
        }
    }
}
