/*
 * Checks how ShowList turns reads into rows, address columns, descriptions and error text.
 * NewShowList gives a ShowList a bare ListView and two text boxes without any window, so tests can
 * call ReloadList, SwitchDisplay and Update directly. Reads go either to a loopback Slave or to
 * FailingMaster, which throws one chosen exception from every call. Only the first test drives a
 * whole main window through Connected.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DataList;
using Modbus;
using Modbus.Device;
using Modbus.IO;
using ModbusSlave;
using Xunit;

namespace ModbusMasterToolPC.Tests
{
    public class ListTests
    {
        public ListTests()
        {
            // The expected strings use a dot as decimal point, so the culture is fixed before
            // anything is formatted.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void ApplyShowsTheDeviceRegistersInTheChosenSettings()
        {
            using (Connected c = new Connected())
            {
                frmList list = c.NewList(FunctionCode.ReadHoldingRegister, DisplayFormat.Hex);
                // Registers 1 to 3 become 0x0000, 0xBFC0 and 0xFFFF; the Slave serves input
                // registers from this same array, so the list that Apply switches to FC4 reads
                // them.
                new ushort[] { 0x0000, 0xBFC0, 0xFFFF }.CopyTo(c.Slave.Registers, 1);
                c.Main.cboFunctionCode.SelectedItem = FunctionCode.ReadInputRegister;
                c.Main.numStartAddress.Value = 1;
                c.Main.numLength.Value = 3;
                c.Main.cboDisplayFormat.SelectedIndex = (int)DisplayFormat.Float;
                c.Main.chkBase1.Checked = true;
                c.Main.btnApply.PerformClick();
                // A little more than one polling second, so the list has been refreshed with the
                // new settings.
                Connected.Pump(1300);
                // Float joins two words low word first: 0x0000 and 0xBFC0 give 0xBFC00000, which
                // is -1.5; the pair's second row stays blank and the unpaired 0xFFFF shows 0.
                Assert.Equal("-1.5000||0", Rows(list.lvData));
                // Base 1 shows input register address 1 as 30002, and the base-0 address column
                // drops to width 0.
                Assert.Equal("30002  =", list.lvData.Items[0].SubItems[1].Text);
                Assert.Equal(0, list.lvData.Columns[0].Width);
            }
        }

        [Theory]
        [InlineData(0, "0000|BFC0|0001|0002|1234")]
        [InlineData(1, "0|-16448|1|2|4660")]
        [InlineData(2, "0|49088|1|2|4660")]
        [InlineData(3, "-1077936128||131073||0")]
        [InlineData(4, "3217031168||131073||0")]
        [InlineData(5, "-1.5000||0.0000||0")]
        public void RegistersAreShownInEachFormatAndAnOddLastWordIsLeftOut(int format, string rows)
        {
            ShowList list = NewShowList(3, 0, 5);
            list.DisplayFormatType = format;
            // Int16 reads 0xBFC0 as -16448 and UInt16 as 49088; Long joins 0x0000 and 0xBFC0 into
            // 0xBFC00000, which is -1077936128 signed or 3217031168 unsigned, and 0x0001 with
            // 0x0002 into 131073, which as a float rounds to 0.0000; the fifth word has no partner
            // and shows 0.
            list.SwitchDisplay(new ushort[] { 0x0000, 0xBFC0, 0x0001, 0x0002, 0x1234 });
            Assert.Equal(rows, Rows(list.lvData));
        }

        [Theory]
        [InlineData(1, "Coils (0x) Base 0", "00017  =")]
        [InlineData(2, "Discrete Inputs (1x) Base 0", "10017  =")]
        [InlineData(3, "Holding Register (4x) Base 0", "40017  =")]
        [InlineData(4, "Input Register (3x) Base 0", "30017  =")]
        public void AddressColumnsFollowTheFunctionCode(int fc, string title, string base1)
        {
            ShowList list = NewShowList(fc, 16, 2);
            Assert.Equal(title, list.lvData.Columns[0].Text);
            Assert.Equal("16 (0x10)", list.lvData.Items[0].Text);
            // The base-1 column adds one and prefixes 0, 1, 4 or 3 for function codes 1 to 4, so
            // address 16 gives 00017, 10017, 40017 or 30017.
            Assert.Equal(base1, list.lvData.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void DescriptionsAreTrimmedToTheLengthOrCleared()
        {
            ShowList list = NewShowList(3, 0, 2, "a", "b", "c");
            // Three descriptions for a length of 2 are cut to the first two; the fourth column
            // shows them.
            Assert.Equal(new[] { "a", "b" }, list.Description);
            Assert.Equal("b", list.lvData.Items[1].SubItems[3].Text);
            Assert.Equal(220, list.lvData.Columns[0].Width);
            list.IsClearAllDes = true;
            list.ReloadList();
            Assert.Empty(list.Description);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void BitRowsShowOneOrZero(int fc)
        {
            Slave slave = new Slave(0);
            slave.Coils[1] = true;
            // Function code 2 also reads Coils, since the Slave answers discrete inputs from its
            // coils.
            ShowList list = NewShowList(fc, 0, 3);
            list.Master = ModbusIpMaster.CreateIp(new TcpClient("127.0.0.1", slave.Port));
            Assert.True(list.Update());
            Assert.Equal("0|1|0", Rows(list.lvData));
            slave.Stop();
        }

        [Fact]
        public void TcpMasterFailsOnlyWhenTheConnectionFails()
        {
            Slave slave = new Slave(0);
            // Size - 1 with length 2 runs past the Slave's last register, so it replies with
            // exception 2; Update still returns true and only reports the error.
            ShowList list = NewShowList(3, (ushort)(Slave.Size - 1), 2);
            list.Master = ModbusIpMaster.CreateIp(new TcpClient("127.0.0.1", slave.Port));
            Assert.True(list.Update());
            Assert.Equal("Error = 1, Last Error = Error Code:2----> Illegal data address!", list.txtErrorMsg.Text);
            slave.Stop();
            // Once the device is stopped the connection itself fails, and for a TCP master the
            // first such system error makes Update return false.
            Assert.False(list.Update());
            Assert.Contains("(System)", list.txtErrorMsg.Text);
        }

        [Theory]
        [InlineData(1, "Error Code:1----> Illegal function!")]
        [InlineData(3, "Error Code:3----> Illegal data value!")]
        [InlineData(4, "Error Code:4----> Slave device failure!")]
        [InlineData(9, "Error Code:9")]
        public void ExceptionCodesAreNamed(byte code, string error)
        {
            ShowList list = NewShowList(4, 0, 1);
            list.Master = new FailingMaster(new SlaveException(code));
            Assert.True(list.Update());
            Assert.Equal("Error = 1, Last Error = " + error, list.txtErrorMsg.Text);
        }

        [Fact]
        public void SerialMasterFailsAtEvery39thSystemError()
        {
            ShowList list = NewShowList(4, 0, 1);
            list.Master = new FailingMaster(new IOException("timeout"));
            // Where is lazy, so Update runs only while Assert.Equal enumerates failed, once for
            // each of the 80 indexes; only calls 39 and 78 return false.
            var failed = Enumerable.Range(1, 80).Where(i => !list.Update());
            Assert.Equal(new[] { 39, 78 }, failed);
        }

        private static ShowList NewShowList(int fc, ushort start, ushort length, params string[] descriptions)
        {
            ShowList list = new ShowList { FCCode = fc, StartAddress = start, DataLength = length };
            list.lvData = new ListView();
            // The tests read columns and subitems 0 to 3: address, base-1 address, value and
            // description.
            list.lvData.Columns.AddRange(Enumerable.Range(0, 4).Select(i => new ColumnHeader()).ToArray());
            list.txtSetting = new TextBox();
            list.txtErrorMsg = new TextBox();
            // Descriptions are added before ReloadList, which trims them to DataLength.
            list.Description.AddRange(descriptions);
            list.ReloadList();
            return list;
        }

        internal static string Rows(ListView lvData)
        {
            // SubItems[2] is the value column, so a blank row shows as nothing between two bars.
            return string.Join("|", lvData.Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text));
        }

        /// <summary>
        /// A master that is not a ModbusIpMaster, so ShowList takes it for a serial master.
        /// </summary>
        private class FailingMaster : IModbusMaster
        {
            private readonly Exception error;

            public FailingMaster(Exception error)
            {
                this.error = error;
            }

            public ModbusTransport Transport { get { return null; } }
            public bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints) { throw error; }
            public bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints) { throw error; }
            public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints) { throw error; }
            public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints) { throw error; }
            public void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value) { throw error; }
            public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value) { throw error; }
            public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data) { throw error; }
            public void Dispose() { }
        }
    }
}
