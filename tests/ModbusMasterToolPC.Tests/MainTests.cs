/*
 * Drives frmMain through Connected: a holding-register list follows changes in Slave memory at
 * each poll, and a refused connection shows one "Error!" dialog, leaves the timer off and the
 * button on "Connect".
 */
using DataList;
using Xunit;

namespace ModbusMasterToolPC.Tests
{
    public class MainTests
    {
        [Fact]
        public void ConnectsAndPollsAListWindowEverySecond()
        {
            using (Connected c = new Connected())
            {
                c.Slave.Registers[3] = 0x1A2B;
                frmList list = c.NewList(FunctionCode.ReadHoldingRegister, DisplayFormat.Hex);
                // 1300 ms lets the first poll land; 1100 ms after the change covers one more.
                Connected.Pump(1300);
                Assert.Equal("1A2B", list.lvData.Items[3].SubItems[2].Text);
                c.Slave.Registers[3] = 0x00FF;
                Connected.Pump(1100);
                Assert.Equal("00FF", list.lvData.Items[3].SubItems[2].Text);
            }
        }

        [Fact]
        public void RefusedConnectionIsToldAndNothingIsPolled()
        {
            using (Connected c = new Connected())
            {
                // Connected has already connected, so this click disconnects and the next one,
                // after the Slave stops, is refused.
                c.Main.btnConnect.PerformClick(); // disconnect
                c.Slave.Stop();
                var seen = Connected.Dialogs(() => c.Main.btnConnect.PerformClick(), f => f.Close());
                Assert.Equal(new[] { "Error!" }, seen);
                Assert.Equal("Connect", c.Main.btnConnect.Text);
                Assert.False(c.Main.tmrPoll.Enabled);
            }
        }
    }
}
