/*
 * Dialog for one coil value: CoilValue is the check box state, and OutputEnable switches the check
 * box and OK together. Both start disabled, so until it is set true only Cancel closes the dialog.
 */
using System.Windows.Forms;

namespace ConfigForms
{
    public partial class frmWriteCoil : Form
    {
        public frmWriteCoil()
        {
            InitializeComponent();
        }

        public bool OutputEnable
        {
            get
            {
                return this.btnOK.Enabled;
            }
            set
            {
                this.chkCoilValue.Enabled = value;
                this.btnOK.Enabled = value;
            }
        }

        public bool CoilValue
        {
            get
            {
                return this.chkCoilValue.Checked;
            }
            set
            {
                this.chkCoilValue.Checked = value;
            }
        }
    }
}
