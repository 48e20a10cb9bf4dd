namespace ModbusMasterToolPC
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblSlaveID = new System.Windows.Forms.Label();
            this.numSlaveID = new System.Windows.Forms.NumericUpDown();
            this.lblFunctionCode = new System.Windows.Forms.Label();
            this.cboFunctionCode = new System.Windows.Forms.ComboBox();
            this.lblStartAddress = new System.Windows.Forms.Label();
            this.numStartAddress = new System.Windows.Forms.NumericUpDown();
            this.lblLength = new System.Windows.Forms.Label();
            this.numLength = new System.Windows.Forms.NumericUpDown();
            this.lblDisplayFormat = new System.Windows.Forms.Label();
            this.cboDisplayFormat = new System.Windows.Forms.ComboBox();
            this.chkBase1 = new System.Windows.Forms.CheckBox();
            this.chkClearAllDes = new System.Windows.Forms.CheckBox();
            this.btnNewList = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.tmrPoll = new System.Windows.Forms.Timer(this.components);
            this.pnlSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSettings
            // 
            this.pnlSettings.AutoSize = true;
            this.pnlSettings.Controls.Add(this.lblIP);
            this.pnlSettings.Controls.Add(this.txtIP);
            this.pnlSettings.Controls.Add(this.lblPort);
            this.pnlSettings.Controls.Add(this.numPort);
            this.pnlSettings.Controls.Add(this.btnConnect);
            this.pnlSettings.Controls.Add(this.lblSlaveID);
            this.pnlSettings.Controls.Add(this.numSlaveID);
            this.pnlSettings.Controls.Add(this.lblFunctionCode);
            this.pnlSettings.Controls.Add(this.cboFunctionCode);
            this.pnlSettings.Controls.Add(this.lblStartAddress);
            this.pnlSettings.Controls.Add(this.numStartAddress);
            this.pnlSettings.Controls.Add(this.lblLength);
            this.pnlSettings.Controls.Add(this.numLength);
            this.pnlSettings.Controls.Add(this.lblDisplayFormat);
            this.pnlSettings.Controls.Add(this.cboDisplayFormat);
            this.pnlSettings.Controls.Add(this.chkBase1);
            this.pnlSettings.Controls.Add(this.chkClearAllDes);
            this.pnlSettings.Controls.Add(this.btnNewList);
            this.pnlSettings.Controls.Add(this.btnApply);
            this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettings.Name = "pnlSettings";
            // 
            // lblIP
            // 
            this.lblIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIP.AutoSize = true;
            this.lblIP.Name = "lblIP";
            this.lblIP.Text = "IP";
            // 
            // txtIP
            // 
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(120, 26);
            this.txtIP.Text = "127.0.0.1";
            // 
            // lblPort
            // 
            this.lblPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPort.AutoSize = true;
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port";
            // 
            // numPort
            // 
            this.numPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(80, 26);
            this.numPort.Value = new decimal(new int[] {
            502,
            0,
            0,
            0});
            // 
            // btnConnect
            // 
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(110, 30);
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblSlaveID
            // 
            this.lblSlaveID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSlaveID.AutoSize = true;
            this.lblSlaveID.Name = "lblSlaveID";
            this.lblSlaveID.Text = "Slave ID";
            // 
            // numSlaveID
            // 
            this.numSlaveID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSlaveID.Name = "numSlaveID";
            this.numSlaveID.Size = new System.Drawing.Size(60, 26);
            this.numSlaveID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblFunctionCode
            // 
            this.lblFunctionCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFunctionCode.AutoSize = true;
            this.lblFunctionCode.Name = "lblFunctionCode";
            this.lblFunctionCode.Text = "Function";
            // 
            // cboFunctionCode
            // 
            this.cboFunctionCode.Name = "cboFunctionCode";
            this.cboFunctionCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFunctionCode.Size = new System.Drawing.Size(200, 26);
            // 
            // lblStartAddress
            // 
            this.lblStartAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStartAddress.AutoSize = true;
            this.lblStartAddress.Name = "lblStartAddress";
            this.lblStartAddress.Text = "Address";
            // 
            // numStartAddress
            // 
            this.numStartAddress.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numStartAddress.Name = "numStartAddress";
            this.numStartAddress.Size = new System.Drawing.Size(80, 26);
            // 
            // lblLength
            // 
            this.lblLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLength.AutoSize = true;
            this.lblLength.Name = "lblLength";
            this.lblLength.Text = "Length";
            // 
            // numLength
            // 
            this.numLength.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numLength.Name = "numLength";
            this.numLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLength.Size = new System.Drawing.Size(70, 26);
            this.numLength.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblDisplayFormat
            // 
            this.lblDisplayFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDisplayFormat.AutoSize = true;
            this.lblDisplayFormat.Name = "lblDisplayFormat";
            this.lblDisplayFormat.Text = "Format";
            // 
            // cboDisplayFormat
            // 
            this.cboDisplayFormat.Name = "cboDisplayFormat";
            this.cboDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDisplayFormat.Size = new System.Drawing.Size(90, 26);
            // 
            // chkBase1
            // 
            this.chkBase1.AutoSize = true;
            this.chkBase1.Name = "chkBase1";
            this.chkBase1.Text = "Base 1";
            // 
            // chkClearAllDes
            // 
            this.chkClearAllDes.AutoSize = true;
            this.chkClearAllDes.Name = "chkClearAllDes";
            this.chkClearAllDes.Text = "Clear all descriptions";
            // 
            // btnNewList
            // 
            this.btnNewList.Name = "btnNewList";
            this.btnNewList.Size = new System.Drawing.Size(110, 30);
            this.btnNewList.Text = "New list";
            this.btnNewList.Click += new System.EventHandler(this.btnNewList_Click);
            // 
            // btnApply
            // 
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(110, 30);
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tmrPoll
            // 
            this.tmrPoll.Interval = 1000;
            this.tmrPoll.Tick += new System.EventHandler(this.tmrPoll_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.pnlSettings);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsMdiContainer = true;
            this.Name = "frmMain";
            this.Text = "Modbus Master Tool";
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.FlowLayoutPanel pnlSettings;
        internal System.Windows.Forms.Label lblIP;
        internal System.Windows.Forms.TextBox txtIP;
        internal System.Windows.Forms.Label lblPort;
        internal System.Windows.Forms.NumericUpDown numPort;
        internal System.Windows.Forms.Button btnConnect;
        internal System.Windows.Forms.Label lblSlaveID;
        internal System.Windows.Forms.NumericUpDown numSlaveID;
        internal System.Windows.Forms.Label lblFunctionCode;
        internal System.Windows.Forms.ComboBox cboFunctionCode;
        internal System.Windows.Forms.Label lblStartAddress;
        internal System.Windows.Forms.NumericUpDown numStartAddress;
        internal System.Windows.Forms.Label lblLength;
        internal System.Windows.Forms.NumericUpDown numLength;
        internal System.Windows.Forms.Label lblDisplayFormat;
        internal System.Windows.Forms.ComboBox cboDisplayFormat;
        internal System.Windows.Forms.CheckBox chkBase1;
        internal System.Windows.Forms.CheckBox chkClearAllDes;
        internal System.Windows.Forms.Button btnNewList;
        internal System.Windows.Forms.Button btnApply;
        internal System.Windows.Forms.Timer tmrPoll;
    }
}
