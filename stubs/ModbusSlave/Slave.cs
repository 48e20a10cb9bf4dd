// Stand-in for a Modbus TCP device, which can't be had here. It listens on 127.0.0.1 only and
// answers function codes 1, 2, 3, 4, 5, 6 and 16 from memory: discrete inputs read back the
// coils and input registers read back the holding registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusSlave
{
    public class Slave
    {
        public const int Size = 10000;
        public readonly bool[] Coils = new bool[Size];
        public readonly ushort[] Registers = new ushort[Size];
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public Slave(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            Slave slave = new Slave(args.Length > 0 ? int.Parse(args[0]) : 502);
            Console.WriteLine("Modbus TCP slave listening on 127.0.0.1:{0}", slave.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Stops listening and closes every connection, as a device that is switched off.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    byte[] header = ReadExactly(stream, 7);
                    byte[] answer = Answer(ReadExactly(stream, Math.Max(((header[4] << 8) | header[5]) - 1, 1)));
                    header[4] = (byte)((answer.Length + 1) >> 8);
                    header[5] = (byte)(answer.Length + 1);
                    stream.Write(header, 0, 7);
                    stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception)
            {
                // The master closed the connection or the slave was stopped.
            }
            client.Close();
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new IOException("Connection closed.");
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Answers one request PDU: the reply PDU, or an exception reply with code 1 (illegal
        /// function), 2 (illegal data address) or 3 (illegal data value).
        /// </summary>
        public byte[] Answer(byte[] pdu)
        {
            byte fc = pdu[0];
            if (fc != 1 && fc != 2 && fc != 3 && fc != 4 && fc != 5 && fc != 6 && fc != 16)
                return Error(fc, 1);
            if (pdu.Length < 5)
                return Error(fc, 3);
            int address = (pdu[1] << 8) | pdu[2];
            int value = (pdu[3] << 8) | pdu[4];
            lock (this)
            {
                switch (fc)
                {
                    case 1:
                    case 2:
                        if (value < 1 || value > 2000)
                            return Error(fc, 3);
                        if (address + value > Size)
                            return Error(fc, 2);
                        byte[] bits = new byte[2 + (value + 7) / 8];
                        bits[0] = fc;
                        bits[1] = (byte)(bits.Length - 2);
                        for (int i = 0; i < value; i++)
                        {
                            if (Coils[address + i])
                                bits[2 + i / 8] |= (byte)(1 << (i % 8));
                        }
                        return bits;
                    case 3:
                    case 4:
                        if (value < 1 || value > 125)
                            return Error(fc, 3);
                        if (address + value > Size)
                            return Error(fc, 2);
                        byte[] words = new byte[2 + value * 2];
                        words[0] = fc;
                        words[1] = (byte)(value * 2);
                        for (int i = 0; i < value; i++)
                        {
                            words[2 + i * 2] = (byte)(Registers[address + i] >> 8);
                            words[3 + i * 2] = (byte)Registers[address + i];
                        }
                        return words;
                    case 5:
                        if (value != 0 && value != 0xFF00)
                            return Error(fc, 3);
                        if (address >= Size)
                            return Error(fc, 2);
                        Coils[address] = value != 0;
                        break;
                    case 6:
                        if (address >= Size)
                            return Error(fc, 2);
                        Registers[address] = (ushort)value;
                        break;
                    default:
                        if (value < 1 || value > 123 || pdu.Length < 6 + value * 2 || pdu[5] != value * 2)
                            return Error(fc, 3);
                        if (address + value > Size)
                            return Error(fc, 2);
                        for (int i = 0; i < value; i++)
                            Registers[address + i] = (ushort)((pdu[6 + i * 2] << 8) | pdu[7 + i * 2]);
                        break;
                }
            }
            byte[] echo = new byte[5];
            Array.Copy(pdu, echo, 5);
            return echo;
        }

        private static byte[] Error(byte fc, byte code)
        {
            return new byte[] { (byte)(fc | 0x80), code };
        }
    }
}
