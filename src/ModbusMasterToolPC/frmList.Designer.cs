namespace ModbusMasterToolPC
{
    partial class frmList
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "0",
            "30001",
            "256",
            "some data"}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmList));
            this.txtSetting = new System.Windows.Forms.TextBox();
            this.txtErrorMsg = new System.Windows.Forms.TextBox();
            this.lvData = new System.Windows.Forms.ListView();
            this.chBase0Address = new System.Windows.Forms.ColumnHeader();
            this.chBase1Address = new System.Windows.Forms.ColumnHeader();
            this.chValue = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // txtSetting
            // 
            this.txtSetting.BackColor = System.Drawing.Color.White;
            this.txtSetting.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSetting.Enabled = false;
            this.txtSetting.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSetting.Location = new System.Drawing.Point(0, 0);
            this.txtSetting.Margin = new System.Windows.Forms.Padding(4);
            this.txtSetting.Name = "txtSetting";
            this.txtSetting.ReadOnly = true;
            this.txtSetting.Size = new System.Drawing.Size(485, 19);
            this.txtSetting.TabIndex = 0;
            // 
            // txtErrorMsg
            // 
            this.txtErrorMsg.BackColor = System.Drawing.Color.White;
            this.txtErrorMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtErrorMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtErrorMsg.Enabled = false;
            this.txtErrorMsg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtErrorMsg.Location = new System.Drawing.Point(0, 19);
            this.txtErrorMsg.Margin = new System.Windows.Forms.Padding(4);
            this.txtErrorMsg.Name = "txtErrorMsg";
            this.txtErrorMsg.ReadOnly = true;
            this.txtErrorMsg.Size = new System.Drawing.Size(485, 19);
            this.txtErrorMsg.TabIndex = 1;
            // 
            // lvData
            // 
            this.lvData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBase0Address,
            this.chBase1Address,
            this.chValue,
            this.chDescription});
            this.lvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvData.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvData.FullRowSelect = true;
            this.lvData.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvData.Location = new System.Drawing.Point(0, 38);
            this.lvData.Margin = new System.Windows.Forms.Padding(4);
            this.lvData.Name = "lvData";
            this.lvData.Size = new System.Drawing.Size(485, 309);
            this.lvData.TabIndex = 2;
            this.lvData.UseCompatibleStateImageBehavior = false;
            this.lvData.View = System.Windows.Forms.View.Details;
            this.lvData.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvData_MouseDoubleClick);
            this.lvData.SelectedIndexChanged += new System.EventHandler(this.lvData_SelectedIndexChanged);
            this.lvData.DoubleClick += new System.EventHandler(this.lvData_DoubleClick);
            // 
            // chBase0Address
            // 
            this.chBase0Address.Text = "DO (0xxxx) Base 0";
            this.chBase0Address.Width = 160;
            // 
            // chBase1Address
            // 
            this.chBase1Address.Text = "Base 1";
            this.chBase1Address.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chBase1Address.Width = 80;
            // 
            // chValue
            // 
            this.chValue.Text = "Value";
            this.chValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chValue.Width = 100;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 200;
            // 
            // frmList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 347);
            this.Controls.Add(this.lvData);
            this.Controls.Add(this.txtErrorMsg);
            this.Controls.Add(this.txtSetting);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmList";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtSetting;
        private System.Windows.Forms.TextBox txtErrorMsg;
        private System.Windows.Forms.ColumnHeader chBase0Address;
        private System.Windows.Forms.ColumnHeader chBase1Address;
        private System.Windows.Forms.ColumnHeader chValue;
        private System.Windows.Forms.ColumnHeader chDescription;
        public System.Windows.Forms.ListView lvData;
    }
}
