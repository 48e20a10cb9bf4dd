using System.Windows.Forms;

namespace ConfigForms
{
    public partial class frmRegisterValue : Form
    {
        public frmRegisterValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enables the value input and OK. Both stay disabled until it is set true.
        /// </summary>
        public bool OutputEnable
        {
            get
            {
                return this.btnOK.Enabled;
            }
            set
            {
                this.txtRegisterValue.Enabled = value;
                this.btnOK.Enabled = value;
            }
        }

        public string RegisterValue
        {
            get
            {
                return this.txtRegisterValue.Text;
            }
            set
            {
                this.txtRegisterValue.Text = value;
            }
        }
    }
}
