/*
 * Checks the frmList actions that open dialogs: SetValue on the selected row writes a coil or
 * registers to the device, and SetDescription edits the row's description. Dialogs fills in each
 * dialog and confirms or cancels it, and the result is checked in the Slave's memory, which starts
 * at zero in every test.
 */
using System.Windows.Forms;
using ConfigForms;
using DataList;
using Xunit;

namespace ModbusMasterToolPC.Tests
{
    public class WriteTests
    {
        [Fact]
        public void CoilDialogWritesTheRowsCoilOnOkOnly()
        {
            using (Connected c = new Connected())
            {
                frmList list = c.NewList(FunctionCode.ReadCoilStatus, DisplayFormat.Hex);
                list.lvData.Items[2].Selected = true;
                bool shown = true;
                // The coil dialog opens with the row's current value, false here; the answer sets
                // true but presses Cancel, so nothing is written.
                Connected.Dialogs(list.SetValue, f => { shown = ((frmWriteCoil)f).CoilValue; ((frmWriteCoil)f).CoilValue = true; f.CancelButton.PerformClick(); });
                Assert.False(shown);
                Assert.False(c.Slave.Coils[2]);
                Connected.Dialogs(list.SetValue, f => { ((frmWriteCoil)f).CoilValue = true; Connected.Ok(f); });
                Assert.True(c.Slave.Coils[2]);
                // The list shows the write only after the next poll; of its ten rows only row 2 is
                // 1.
                Connected.Pump(1100);
                Assert.Equal("0|0|1|0|0|0|0|0|0|0", ListTests.Rows(list.lvData));
            }
        }

        [Theory]
        [InlineData(DisplayFormat.Hex, "1A2B", 0x1A2B, 0)]
        [InlineData(DisplayFormat.Int16, "-1", 0xFFFF, 0)]
        [InlineData(DisplayFormat.UInt16, "65535", 0xFFFF, 0)]
        [InlineData(DisplayFormat.Long, "-2", 0xFFFE, 0xFFFF)]
        [InlineData(DisplayFormat.ULong, "131073", 1, 2)]
        [InlineData(DisplayFormat.Float, "1.5", 0, 0x3FC0)]
        public void RegisterDialogWritesTheTextInTheListsFormat(DisplayFormat format, string text, int low, int high)
        {
            using (Connected c = new Connected())
            {
                frmList list = c.NewList(FunctionCode.ReadHoldingRegister, format);
                list.lvData.Items[2].Selected = true;
                // Row 2 is selected, so writes land at register 2; 32-bit formats also fill
                // register 3 with the high word, as 1.5 is 0x3FC00000, giving 0 and 0x3FC0, while
                // 16-bit formats leave register 3 at 0.
                Connected.Dialogs(list.SetValue, f => { ((frmRegisterValue)f).RegisterValue = text; Connected.Ok(f); });
                Assert.Equal(new ushort[] { (ushort)low, (ushort)high }, new[] { c.Slave.Registers[2], c.Slave.Registers[3] });
            }
        }

        [Fact]
        public void UnparsableTextIsToldAndNotWritten()
        {
            using (Connected c = new Connected())
            {
                frmList list = c.NewList(FunctionCode.ReadHoldingRegister, DisplayFormat.Hex);
                list.lvData.Items[0].Selected = true;
                // The first answer enters "xyz" and confirms; the second closes the "Error!"
                // dialog that follows.
                var seen = Connected.Dialogs(list.SetValue, f => { ((frmRegisterValue)f).RegisterValue = "xyz"; Connected.Ok(f); }, f => f.Close());
                Assert.Equal("Error!", seen[1]);
                Assert.Equal(0, c.Slave.Registers[0]);
            }
        }

        [Fact]
        public void NoDialogWithoutConnectionOrOnReadOnlyLists()
        {
            using (Connected c = new Connected())
            {
                frmList inputs = c.NewList(FunctionCode.ReadInputRegister, DisplayFormat.Hex);
                inputs.lvData.Items[0].Selected = true;
                // An input register list is read-only, so SetValue opens no dialog.
                Assert.Empty(Connected.Dialogs(inputs.SetValue, f => f.Close()));
                c.Main.btnConnect.PerformClick(); // disconnect
                frmList coils = c.NewList(FunctionCode.ReadCoilStatus, DisplayFormat.Hex);
                coils.lvData.Items[0].Selected = true;
                // Two answers are offered but only "Error!" appears, so no coil dialog follows
                // while disconnected.
                Assert.Equal(new[] { "Error!" }, Connected.Dialogs(coils.SetValue, f => f.Close(), f => f.Close()));
            }
        }

        [Fact]
        public void DescriptionDialogSetsTheRowsDescription()
        {
            using (Connected c = new Connected())
            {
                frmList list = c.NewList(FunctionCode.ReadHoldingRegister, DisplayFormat.Hex);
                list.lvData.Items[1].Selected = true;
                var seen = Connected.Dialogs(list.SetDescription, f => { ((frmDescription)f).Description = "pump"; Connected.Ok(f); });
                // The title ends with the list's slave ID, function code, address, length and
                // "Ch1".
                Assert.EndsWith(" to ID = 1, FC = 3, Address = 0, Length = 10 Ch1", seen[0]);
                // An empty description leaves "pump" in place, even after Apply reloads the list.
                Connected.Dialogs(list.SetDescription, f => { ((frmDescription)f).Description = ""; Connected.Ok(f); });
                c.Main.btnApply.PerformClick();
                Assert.Equal("pump", list.Description[1]);
                Assert.Equal("pump", list.lvData.Items[1].SubItems[3].Text);
            }
        }
    }
}
