/*
 * ShowList keeps a Windows Forms ListView in step with a block of Modbus points that are read
 * through an IModbusMaster. ReloadList must run whenever the function code, start address, length
 * or base settings change. It rebuilds one row per point, holding the zero-based address, the
 * offset Base 1 address, a placeholder value and a description. Update then reads the block for
 * the current function code and writes values into those existing rows, either directly for bits
 * or through SwitchDisplay for registers. Failures are counted in ErrorCount and shown in
 * txtErrorMsg, and they can turn into a false return, depending on the master's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using Modbus.Device;
using Modbus;

namespace DataList
{
    public class ShowList
    {
        /// <summary>
        /// Unit address that Update passes to every read.
        /// </summary>
        public byte SlaveID = 1;
        /// <summary>
        /// Selects both the read and the address offset: 1 is coils, 2 is discrete inputs, 3 is
        /// holding registers and 4 is input registers. Any other value makes Update read nothing
        /// and leaves the headers and offset untouched.
        /// </summary>
        public int FCCode = 4;
        public UInt16 DataLength = 10;
        /// <summary>
        /// Zero-based address of the first point, so row i shows StartAddress + i.
        /// </summary>
        public UInt16 StartAddress;
        public int BaseAddress = 1; // 0=Base 0, 1=Base 1
        public UInt64 ErrorCount;
        /// <summary>
        /// Row descriptions by index; ReloadList trims this list to DataLength entries.
        /// </summary>
        public List<string> Description = new List<string>();
        public int DisplayFormatType;
        public bool IsClearAllDes;
        /// <summary>
        /// Only picks which address column is visible; the numbers in the Base 1 column come from
        /// BaseAddress.
        /// </summary>
        public bool IsBase1;
        /// <summary>
        /// Scales the serial failure threshold in Update: false is first returned at 39 errors,
        /// then at 78, 117 and so on.
        /// </summary>
        private UInt64 errCntCOM = 1;

        public ListView lvData;
        public TextBox txtSetting;
        public TextBox txtErrorMsg;
        public string ErrorMessage = "";
        /// <summary>
        /// The runtime class name of this object decides which return rule Update uses.
        /// </summary>
        public IModbusMaster Master;
        
        // Rebuilds the ListView rows
        public void ReloadList()
        {
            // Shows the bare running count, replacing any detailed message left by Update.
            txtErrorMsg.Text = String.Format("Error = {0}", ErrorCount);
            lvData.Items.Clear();
            SetColumnsTitle();
            // Stays 0 unless BaseAddress is 1, in which case the Base 1 column repeats the
            // zero-based address, zero-padded.
            int dataAddress = 0;

            // Calc Base 1 address
            if(BaseAddress ==  1)
            {
                // Example: FC 3 with StartAddress 5 gives row 0 a Base 1 text of "40006  =".
                switch (FCCode)
                {
                    case 1:
                        dataAddress = 1;
                        txtSetting.Text = String.Format("Slave ID = {0}, FC = {1}, DO, Coils", SlaveID, FCCode);
                        break;
                    case 2:
                        dataAddress = 10001;
                        txtSetting.Text = String.Format("Slave ID = {0}, FC = {1}, DI, Discrete Inputs", SlaveID, FCCode);
                        break;
                    case 3:
                        dataAddress = 40001;
                        txtSetting.Text = String.Format("Slave ID = {0}, FC = {1}, AO, Holding Registers", SlaveID, FCCode);
                        break;
                    case 4:
                        dataAddress = 30001;
                        txtSetting.Text = String.Format("Slave ID = {0}, FC = {1}, AI, Input Registers", SlaveID, FCCode);
                        break;
                    default:
                        break;
                }
            }
            // Description
            if (IsClearAllDes) { Description.Clear(); }
            // The subtraction is done as int, so a DataLength larger than the list gives a
            // negative result and skips the trim.
            if (Description.Count - DataLength > 0)
            {
                // Removing from the end down to index DataLength keeps exactly the first
                // DataLength entries.
                for (int i = Description.Count - 1; i >= DataLength; i--)
                {
                    Description.RemoveAt(i); // trim the descriptions beyond the data length
                }
            }

            // A DataLength of 0 leaves the list empty.
            for (int i = 0; i < DataLength; i++)
            {
                ListViewItem item = new ListViewItem();
                ListViewItem.ListViewSubItem base1Address = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem data    = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem description = new ListViewItem.ListViewSubItem();

                // Example: StartAddress 16 with i = 0 gives "16 (0x10)".
                item.Text = (StartAddress + i).ToString() + " (0x" + (StartAddress + i).ToString("X") + ")";
                base1Address.Text = (dataAddress + StartAddress + i).ToString("00000") + "  =";
                // Placeholder that Update overwrites after a successful read.
                data.Text = "0";
                // Description
                if (Description.Count > i)
                {
                    description.Text = Description[i];
                }
                // SubItems[0] is the item text, so these become indexes 1, 2 and 3; Update and
                // SwitchDisplay write values to index 2.
                item.SubItems.Add(base1Address);
                item.SubItems.Add(data);
                item.SubItems.Add(description);
                lvData.Items.Add(item);
            }
        }

        // Read data from device then show on List control
        public bool Update()
        {
            // Cleared so that the return checks below see only this call's error.
            ErrorMessage = "";
            try
            {
                UInt16[] data;
                bool[] bData;
                switch (FCCode)
                {
                    case 4:
                        data = Master.ReadInputRegisters(SlaveID, StartAddress, DataLength);
                        SwitchDisplay(data);
                        break;
                    case 3:
                        data = Master.ReadHoldingRegisters(SlaveID, StartAddress, DataLength);
                        SwitchDisplay(data);
                        break;
                    case 2:
                        bData = Master.ReadInputs(SlaveID, StartAddress, DataLength);
                        // Each row must already exist from ReloadList with the same DataLength,
                        // because rows are addressed by index.
                        for (int i = 0; i < DataLength; i++)
                        {
                            if (bData[i])
                            {
                                lvData.Items[i].SubItems[2].Text = "1";
                            }
                            else
                            {
                                lvData.Items[i].SubItems[2].Text = "0";
                            }
                        }
                        break;
                    case 1:
                        bData = Master.ReadCoils(SlaveID, StartAddress, DataLength);
                        for (int i = 0; i < DataLength; i++)
                        {
                            if (bData[i])
                            {
                                lvData.Items[i].SubItems[2].Text = "1";
                            }
                            else
                            {
                                lvData.Items[i].SubItems[2].Text = "0";
                            }
                        }
                        break;
                }

            }
            catch(Modbus.SlaveException slaveEx)
            {
                ErrorCount++;
                string slaveExName = slaveEx.GetType().ToString();
                // Keeps the text before the first dot, so "Modbus.SlaveException" becomes
                // "Modbus".
                slaveExName = slaveExName.Remove(slaveExName.IndexOf("."), slaveExName.Length - slaveExName.IndexOf("."));

                if (slaveExName == "Modbus") // Modbus.SlaveException
                {
                    // The code is compared as text, so codes other than 1 to 4 fall to the generic
                    // message.
                    string code = slaveEx.SlaveExceptionCode.ToString();

                    switch (code.Trim())
                    {
                        case "1":
                            ErrorMessage = String.Format("Error = {0}, Last Error = Error Code:{1}----> Illegal function!", ErrorCount, code);
                            txtErrorMsg.Text = ErrorMessage;
                            break;
                        case "2":
                            ErrorMessage = String.Format("Error = {0}, Last Error = Error Code:{1}----> Illegal data address!", ErrorCount, code);
                            txtErrorMsg.Text = ErrorMessage;
                            break;
                        case "3":
                            ErrorMessage = String.Format("Error = {0}, Last Error = Error Code:{1}----> Illegal data value!", ErrorCount, code);
                            txtErrorMsg.Text = ErrorMessage;
                            break;
                        case "4":
                            ErrorMessage = String.Format("Error = {0}, Last Error = Error Code:{1}----> Slave device failure!", ErrorCount, code);
                            txtErrorMsg.Text = ErrorMessage;
                            break;
                        default:
                            ErrorMessage = String.Format("Error = {0}, Last Error = Error Code:{1}", ErrorCount, code);
                            txtErrorMsg.Text = ErrorMessage;
                            break;
                    }

                }
                else
                {
                    ErrorMessage = String.Format("Error = {0}, Last Error = {1}", ErrorCount, slaveEx.Message);
                    txtErrorMsg.Text = ErrorMessage;
                }
            }
            catch (System.Net.Sockets.SocketException socketEx)
            {
                ErrorCount++;
                // This text has no "(System)" marker, so the return check below treats a socket
                // error as a failure only when the exception message itself contains "System".
                ErrorMessage = "(Socket)=" + socketEx.Message + "," + socketEx.GetType().Name;
                txtErrorMsg.Text = ErrorMessage;
            }
            catch (System.Exception sysEx)
            {                
                ErrorCount++;
                // Only this branch adds the "(System)" marker that the return checks look for.
                ErrorMessage = String.Format("Error = {0}, Last Error (System)= {1},{2}", ErrorCount, sysEx.Message, sysEx.GetType().Name);
                txtErrorMsg.Text = ErrorMessage;
            }
            
            // Sleep(0) gives up the rest of this thread's time slice to any other ready thread.
            System.Threading.Thread.Sleep(0);

            // Any master whose class name is not exactly this one takes the serial branch.
            if(Master.GetType().Name == "ModbusIpMaster") // TCP master
            {
                // Slave exceptions never contain "System", so they still return true.
                if (ErrorMessage != "" && ErrorMessage.IndexOf("System") >= 0)
                {
                    return false; // Communication wrong return false
                }
                return true;
            }
            else// serial master
            {
                // Example: with errCntCOM at 1, the 39th counted error (if it is a system error)
                // returns false and raises the threshold to 78; errors 40 to 77 return true.
                if (ErrorMessage != "" && ErrorMessage.IndexOf("System") >= 0 && ErrorCount >= (39 * errCntCOM))
                {
                    errCntCOM++;
                    return false; // Communication wrong return false
                }
                return true;
            }
        }

        /// <summary>
        /// Formats register values into column 2 of the existing rows; data needs at least
        /// DataLength entries.
        /// </summary>
        public void SwitchDisplay(ushort[] data)
        {
            switch(DisplayFormatType)
            {
                case 0://Hex
                    for (int i = 0; i < DataLength; i++)
                    {
                        // Example: 10 becomes "000A".
                        lvData.Items[i].SubItems[2].Text = data[i].ToString("X4");
                    }
                    break;
                case 1://Signed 16-bit
                    for (int i = 0; i < DataLength; i++)
                    {
                        // The cast reinterprets the bits, so 0xFFFF shows as -1.
                        lvData.Items[i].SubItems[2].Text = ((Int16)data[i]).ToString();
                    }
                    break;
                case 2://Unsigned 16-bit
                    for (int i = 0; i < DataLength; i++)
                    {
                        lvData.Items[i].SubItems[2].Text = data[i].ToString();
                    }
                    break;
                case 3://Signed 32 int
                    // 32-bit values take two registers, low word first: data[i]=0x0001 and
                    // data[i+1]=0x0002 give 0x00020001 = 131073. The second row of each pair is
                    // blanked. An odd DataLength leaves the last row as it was.
                    for (int i = 0; i + 1 < DataLength; i += 2)
                    {
                        // The ushort operands are promoted to int, so a high word of 0x8000 or
                        // above gives a negative result, for example 0xFFFF and 0xFFFF give -1.
                        lvData.Items[i].SubItems[2].Text = ((data[i + 1] << 16) | data[i]).ToString();
                        lvData.Items[i + 1].SubItems[2].Text = "";
                    }
                    break;
                case 4://Unsigned 32 int
                    for (int i = 0; i + 1 < DataLength; i += 2)
                    {
                        // Casting to UInt32 before shifting keeps the result unsigned: 0xFFFF and
                        // 0xFFFF give 4294967295.
                        lvData.Items[i].SubItems[2].Text = (((UInt32)data[i + 1] << 16) | data[i]).ToString();
                        lvData.Items[i + 1].SubItems[2].Text = "";
                    }
                    break;
                case 5://Float
                    // Integer division drops an odd last register, so 5 registers give 2 floats.
                    float[] floatData = new float[data.Length/2];
                    // Copies the registers' raw bytes into floats in memory order, so word i is
                    // the low half and word i+1 the high half. An odd register count leaves the
                    // last word out of floatData and its row as it was.
                    Buffer.BlockCopy(data,0,floatData,0,floatData.Length * 4);

                    for (int i = 0; i + 1 < DataLength; i +=2)
                    {
                        // Rows i and i+1 share float i/2, which is shown with four decimals, for
                        // example 1.5 as "1.5000".
                        lvData.Items[i].SubItems[2].Text = floatData[i/2].ToString("0.0000");
                        lvData.Items[i+1].SubItems[2].Text = "";
                    }
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Joins the low word's bytes followed by the high word's bytes into one float, the same
        /// word order the Float case gets from Buffer.BlockCopy.
        /// </summary>
        private float ToSingle(UInt16 LowWord,UInt16 HighWord)
        {
            byte[] bLow = BitConverter.GetBytes(LowWord);
            byte[] bHigh = BitConverter.GetBytes(HighWord);
  
            return BitConverter.ToSingle(new byte[] { bLow[0], bLow[1], bHigh[0], bHigh[1] }, 0);
        }

        /// <summary>
        /// Reset show list
        /// </summary>
        private void SetColumnsTitle()
        {
            // Names the two address columns after the data table that FCCode reads; other codes
            // keep the previous titles.
            switch (FCCode)
            {
                case 1:
                    lvData.Columns[0].Text = "Coils (0x) Base 0";
                    lvData.Columns[1].Text = "Coils (0x) Base 1";
                    break;
                case 2:
                    lvData.Columns[0].Text = "Discrete Inputs (1x) Base 0";
                    lvData.Columns[1].Text = "Discrete Inputs (1x) Base 1";
                    break;
                case 3:
                    lvData.Columns[0].Text = "Holding Register (4x) Base 0";
                    lvData.Columns[1].Text = "Holding Register  (4x) Base 1";
                    break;
                case 4:
                    lvData.Columns[0].Text = "Input Register (3x) Base 0";
                    lvData.Columns[1].Text = "Input Register (3x) Base 1";
                    break;
                default:
                    break;
            }

            // A width of 0 hides a column, so exactly one of the two address columns is visible.
            if (IsBase1)
            {
                lvData.Columns[0].Width = 0;
                lvData.Columns[1].Width = 220;
            }
            else
            {
                lvData.Columns[0].Width = 220;
                lvData.Columns[1].Width = 0;
            }


        }
    }   
}
