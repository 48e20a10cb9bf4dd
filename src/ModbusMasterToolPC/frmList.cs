/*
 * Shows a Modbus data block in a list view and lets the user edit a row, with all list state kept
 * in a ShowList instance that this form's properties and methods forward to. On load the designer
 * controls are handed to that instance and the list is reloaded. A double-click on a row records
 * the cursor position, then opens either a description editor or a value editor at that spot,
 * depending on which cell was hit. Value edits are written straight to the slave through the
 * assigned Master, using FCCode, StartAddress and DisplayFormatType to pick the request and how to
 * parse the typed text.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ConfigForms;
using DataList;


namespace ModbusMasterToolPC
{
    public partial class frmList : Form
    {
        /// <summary>
        /// Screen position of the cursor at the last double-click, used as the top-left of every
        /// edit dialog; both are reset to 0 on load.
        /// </summary>
        private int xLocate;
        private int yLocate;
        /// <summary>
        /// Created in the constructor rather than on Load, so the forwarding properties below can
        /// be set before the form is shown.
        /// </summary>
        private ShowList showList;


        public frmList()
        {
            InitializeComponent();
            this.showList = new ShowList();
        }
 

        #region Forms
        private void frmList_Load(object sender, EventArgs e)
        {
            this.xLocate = 0;
            this.yLocate = 0;
            // The controls are assigned before ReloadList so that the reload works on this form's
            // list view and text boxes.
            this.showList.lvData = this.lvData;
            this.showList.txtSetting = this.txtSetting;
            this.showList.txtErrorMsg = this.txtErrorMsg;
            this.showList.ReloadList();
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Rows are matched to entries by index, so entry i belongs to list row i.
        /// </summary>
        public List<string> Description
        {
            get
            {
                return this.showList.Description;
            }
            set
            {
                this.showList.Description = value;
            }
        }

        public byte SlaveID
        {
            get
            {
                return this.showList.SlaveID;
            }
            set
            {
                this.showList.SlaveID = value;
            }
        }

        /// <summary>
        /// Selects the editor in SetValue: 1 opens the coil dialog, 3 the register dialog, and 4 or
        /// any other code opens nothing.
        /// </summary>
        public int FCCode
        {
            get
            {
                return this.showList.FCCode;
            }
            set
            {
                this.showList.FCCode = value;
            }
        }

        /// <summary>
        /// Added to the selected row index to give the address that SetValue writes to.
        /// </summary>
        public UInt16 StartAddress
        {
            get
            {
                return this.showList.StartAddress;
            }
            set
            {
                this.showList.StartAddress = value;
            }
        }

        public UInt16 DataLength
        {
            get
            {
                return this.showList.DataLength;
            }
            set
            {
                this.showList.DataLength = value;
            }
        }

        /// <summary>
        /// In SetValue, 0 to 5 pick hex, Int16, UInt16, Int32, UInt32 or float parsing of the typed
        /// register text; other values write nothing.
        /// </summary>
        public int  DisplayFormatType
        {
            get
            {
                return this.showList.DisplayFormatType;
            }
            set
            {
                this.showList.DisplayFormatType = value;
            }
        }

        public bool IsClearAllDes
        {
            get
            {
                return this.showList.IsClearAllDes;
            }
            set
            {
                this.showList.IsClearAllDes = value;
            }
        }

        public bool IsBase1
        {
            get
            {
                return this.showList.IsBase1;
            }
            set
            {
                this.showList.IsBase1 = value;
            }
        }
        #endregion


        #region Public Methods
        public void ReloadList()
        {
            this.showList.ReloadList();
        }

        public bool ListUpdate()
        {
            return this.showList.Update();
        }

        /// <summary>
        /// Write-only; SetValue refuses to write while this or its Transport is null.
        /// </summary>
        public Modbus.Device.IModbusMaster Master
        {
            set
            {
                this.showList.Master = value;
            }
        }
        #endregion


        #region Row Editing
        /// <summary>
        /// Opens a dialog for the selected row's description and stores a non-empty result both in
        /// the grid cell and in Description.
        /// </summary>
        public void SetDescription()
        {
            if (this.lvData.SelectedIndices.Count > 0)
            {
                // Pads Description with empty strings up to DataLength so the selected row has an
                // entry; with DataLength 10 and Count 3, seven are added.
                if (this.showList.Description.Count < this.showList.DataLength)
                {
                    for(int i = this.showList.Description.Count; i < this.showList.DataLength;i++)
                    {
                        this.showList.Description.Add("");
                    }
                }
                int RIndex = this.lvData.SelectedIndices[0];
                frmDescription fSetDes = new frmDescription();
                fSetDes.StartPosition = FormStartPosition.Manual;
                fSetDes.Location = new System.Drawing.Point(this.xLocate, this.yLocate);
                fSetDes.Description = this.lvData.Items[RIndex].SubItems[3].Text;
                // The dialog title gets the form title and the row index, for example " to <title>
                // Ch5".
                fSetDes.Text = fSetDes.Text + " to " + this.Text + " Ch" + RIndex.ToString();
                
                fSetDes.ShowDialog();
                // An empty result is ignored, so this dialog cannot clear a description.
                if (fSetDes.DialogResult == DialogResult.OK && fSetDes.Description != "")
                {
                    this.lvData.Items[RIndex].SubItems[3].Text = fSetDes.Description;
                    // Insert pushes the old entry to RIndex + 1, which the next line removes, so
                    // the net effect is a replace at RIndex.
                    this.showList.Description.Insert(RIndex,fSetDes.Description);
                    this.showList.Description.RemoveAt(RIndex + 1);
                }
                fSetDes.Dispose();
            }
        }

        /// <summary>
        /// Writes one value for the selected row to the slave; the outer catch reports any error
        /// not caught by the inner ones.
        /// </summary>
        public void SetValue()
        {
            if (this.showList.Master == null)
            {
                MessageBox.Show("Please connect to a slave device first!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.showList.Master.Transport == null)
            {
                MessageBox.Show("Please connect to a slave device first!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                if (this.lvData.SelectedIndices.Count > 0)
                {
                    int RIndex = this.lvData.SelectedIndices[0];

                    // Only FC01 and FC03 have an editor; case 4 and unlisted codes leave without
                    // writing.
                    switch (this.FCCode)
                    {
                        case 4:  //FC04:                                 
                            break;
                        case 1:  //FC01:
                            frmWriteCoil fWriteCoil = new frmWriteCoil();
                            fWriteCoil.StartPosition = FormStartPosition.Manual;

                            fWriteCoil.Location = new System.Drawing.Point(this.xLocate, this.yLocate);                            
                            fWriteCoil.OutputEnable = true;
                            // The dialog starts checked only when the Value cell reads exactly
                            // "1".
                            if (this.lvData.Items[RIndex].SubItems[2].Text == "1")
                                fWriteCoil.CoilValue = true;
                            else
                                fWriteCoil.CoilValue = false;

                            fWriteCoil.ShowDialog();
                            if (fWriteCoil.DialogResult == DialogResult.OK)
                            {
                                try
                                {
                                    // The write address is StartAddress plus the row index, so
                                    // StartAddress 100 and row 5 write coil 105.
                                    this.showList.Master.WriteSingleCoil(this.SlaveID, (UInt16)(this.StartAddress + RIndex), fWriteCoil.CoilValue);
                                }
                                catch (System.Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            fWriteCoil.Dispose();
                            break;
                        case 3:  //FC03
                            frmRegisterValue fWriteRegister = new frmRegisterValue();
                            fWriteRegister.StartPosition = FormStartPosition.Manual;

                            fWriteRegister.Location = new System.Drawing.Point(this.xLocate, this.yLocate);
                            fWriteRegister.OutputEnable = true;
                            // The dialog starts with the cell text, which is in the current
                            // DisplayFormatType format, so the parse below expects the same
                            // format.
                            fWriteRegister.RegisterValue = this.lvData.Items[RIndex].SubItems[2].Text;

                            fWriteRegister.ShowDialog();
                            if (fWriteRegister.DialogResult == DialogResult.OK)
                            {
                                try
                                {
                                    switch (this.DisplayFormatType)
                                    {
                                        case 0:  //Hex
                                            // HexNumber takes bare hex digits without a "0x"
                                            // prefix; "1A2B" becomes 6699.
                                            UInt16 hexValue = UInt16.Parse(fWriteRegister.RegisterValue, System.Globalization.NumberStyles.HexNumber);
                                            this.showList.Master.WriteSingleRegister(this.SlaveID, (UInt16)(this.StartAddress + RIndex), hexValue);
                                            break;
                                        case 1:  //Int16
                                            // Parsed as signed and reinterpreted as the raw 16-bit
                                            // pattern, so "-1" is written as 0xFFFF.
                                            this.showList.Master.WriteSingleRegister(this.SlaveID, (UInt16)(this.StartAddress + RIndex), (UInt16)Convert.ToInt16(fWriteRegister.RegisterValue));
                                            break;
                                        case 2:  //Unsigned 16
                                            this.showList.Master.WriteSingleRegister(this.SlaveID, (UInt16)(this.StartAddress + RIndex), Convert.ToUInt16(fWriteRegister.RegisterValue));
                                            break;
                                        case 3:  //Int32
                                            // BlockCopy splits the four bytes in memory order, so
                                            // on a little-endian machine 0x12345678 becomes words
                                            // {0x5678, 0x1234}, low word first, written at the row
                                            // address and the next one.
                                            Int32[] int32Value = { Convert.ToInt32(fWriteRegister.RegisterValue)};
                                            UInt16[] int32Words = new UInt16[2];
                                            Buffer.BlockCopy(int32Value, 0, int32Words, 0, 4);
                                            this.showList.Master.WriteMultipleRegisters(this.SlaveID, (UInt16)(this.StartAddress + RIndex), int32Words);
                                            break;
                                        case 4:  //Unsigned 32
                                            UInt32[] uint32Value = { Convert.ToUInt32(fWriteRegister.RegisterValue) };
                                            UInt16[] uint32Words = new UInt16[2];
                                            Buffer.BlockCopy(uint32Value, 0, uint32Words, 0, 4);
                                            this.showList.Master.WriteMultipleRegisters(this.SlaveID, (UInt16)(this.StartAddress + RIndex), uint32Words);
                                            break;
                                        
                                        case 5:  //Float
                                            // Same two-word split as Int32, applied to the IEEE
                                            // single bit pattern; Convert.ToSingle parses with the
                                            // current culture's decimal separator.
                                            float[] floatValue = { Convert.ToSingle(fWriteRegister.RegisterValue) };
                                            UInt16[] floatWords = new UInt16[2];
                                            Buffer.BlockCopy(floatValue, 0, floatWords, 0, 4);
                                            this.showList.Master.WriteMultipleRegisters(this.SlaveID, (UInt16)(this.StartAddress + RIndex), floatWords);
                                            break;
                                    }

                                }
                                catch (System.Exception ex)
                                {
                                    // Parse failures such as FormatException or OverflowException
                                    // land here as well as slave errors, and the dialog is still
                                    // disposed afterwards.
                                    MessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            fWriteRegister.Dispose();
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion


        #region ListView
        private void lvData_DoubleClick(object sender, EventArgs e)
        {
        }

        private void lvData_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Stored in screen coordinates because the dialogs use a manual start position, and
            // stored even when the click misses every row.
            xLocate = Cursor.Position.X;
            yLocate = Cursor.Position.Y;
            // A click below the last row hits no item, so nothing opens.
            ListViewItem LvItem = this.lvData.GetItemAt(e.X, e.Y);
            if (LvItem == null)
                return;
            Rectangle R = this.lvData.GetItemRect(LvItem.Index);

            // The description cell is taken to be the rightmost Columns[3].Width pixels of the
            // row, whose X already holds the horizontal scroll. A click there edits the
            // description, and a click anywhere else edits the value.
            R.X = R.Right - lvData.Columns[3].Width;
            R.Width = lvData.Columns[3].Width;

            // Hits in the description cell edit the description; any other part of the row goes to
            // SetValue, which may itself do nothing for FC04.
            if (R.Contains(e.X, e.Y))
                this.SetDescription();
            else
                this.SetValue();
        }

        private void lvData_SelectedIndexChanged(object sender, EventArgs e)
        {
                        
        }
        #endregion
    }
}
