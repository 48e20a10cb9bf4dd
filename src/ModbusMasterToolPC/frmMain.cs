/*
 * Runs the main MDI window for Modbus TCP list windows. The Connect button toggles one shared
 * master: connecting gives it to every open list window and starts the poll timer, whose ticks ask
 * each window to update and disconnect on the first failure. New list creates a child window and
 * Apply reconfigures the active one, both through SetList, which copies the settings panel into
 * the window.
 */
using System;
using System.Windows.Forms;
using DataList;
using Modbus.Device;

namespace ModbusMasterToolPC
{
    /// <summary>
    /// MDI container of the list windows: connects to the slave, hands the master to every list
    /// window and polls them every second.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Null while disconnected; the Connect button uses this to decide between connecting and
        /// disconnecting.
        /// </summary>
        private IModbusMaster master;

        public frmMain()
        {
            InitializeComponent();
            foreach (FunctionCode fc in Enum.GetValues(typeof(FunctionCode)))
            {
                this.cboFunctionCode.Items.Add(fc);
            }
            this.cboFunctionCode.SelectedItem = FunctionCode.ReadHoldingRegister;
            this.cboDisplayFormat.Items.AddRange(Enum.GetNames(typeof(DisplayFormat)));
            // The index equals the enum value only while DisplayFormat's values run 0, 1, 2… with
            // no gaps, because GetNames lists names in value order.
            this.cboDisplayFormat.SelectedIndex = (int)DisplayFormat.Hex;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (this.master != null)
            {
                this.Disconnect();
                return;
            }
            try
            {
                // If connecting throws, master stays null, so the next click tries again.
                this.master = ModbusIpMaster.CreateIp(TcpClientWithTimeout.Connect(this.txtIP.Text, (int)this.numPort.Value, 3000));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Windows opened while disconnected were given a null master, so every child gets the
            // new one here; each MDI child is cast to frmList.
            foreach (frmList list in this.MdiChildren)
            {
                list.Master = this.master;
            }
            this.btnConnect.Text = "Disconnect";
            this.tmrPoll.Start();
        }

        /// <summary>
        /// Stops polling and closes the connection. The list windows keep the disposed master,
        /// whose Transport is null, so they ask for a connection before writing.
        /// </summary>
        private void Disconnect()
        {
            // The timer is stopped first, so no later tick reaches the disposed master.
            this.tmrPoll.Stop();
            this.master.Dispose();
            this.master = null;
            this.btnConnect.Text = "Connect";
        }

        private void tmrPoll_Tick(object sender, EventArgs e)
        {
            foreach (frmList list in this.MdiChildren)
            {
                // The first list that fails ends this tick, and the lists after it are not polled.
                if (!list.ListUpdate())
                {
                    this.Disconnect();
                    // The timer is already stopped, so no tick fires while this modal box pumps
                    // messages.
                    MessageBox.Show("Communication failed!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        private void btnNewList_Click(object sender, EventArgs e)
        {
            frmList list = new frmList();
            list.MdiParent = this;
            // This is null if not yet connected; btnConnect_Click fills it in later.
            list.Master = this.master;
            this.SetList(list);
            list.Show();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            frmList list = this.ActiveMdiChild as frmList;
            if (list != null)
            {
                this.SetList(list);
                // Only the active child is changed, and its settings must be set before it
                // reloads.
                list.ReloadList();
            }
        }

        private void SetList(frmList list)
        {
            // The casts fit the control ranges: slave ID up to 255 fits a byte, and address up to
            // 65535 and length 1–2000 fit UInt16.
            list.SlaveID = (byte)this.numSlaveID.Value;
            // Items were added as boxed FunctionCode values, so the item is unboxed to the enum
            // before the int cast.
            list.FCCode = (int)(FunctionCode)this.cboFunctionCode.SelectedItem;
            list.StartAddress = (UInt16)this.numStartAddress.Value;
            list.DataLength = (UInt16)this.numLength.Value;
            list.DisplayFormatType = this.cboDisplayFormat.SelectedIndex;
            list.IsBase1 = this.chkBase1.Checked;
            list.IsClearAllDes = this.chkClearAllDes.Checked;
            list.Text = String.Format("ID = {0}, FC = {1}, Address = {2}, Length = {3}", list.SlaveID, list.FCCode, list.StartAddress, list.DataLength);
        }
    }
}
