/*
 * Dialog whose Description property reads and writes the text box directly; OK and Cancel close it
 * with the matching DialogResult.
 */
using System.Windows.Forms;

namespace ConfigForms
{
    public partial class frmDescription : Form
    {
        public frmDescription()
        {
            InitializeComponent();
        }

        public string Description
        {
            get
            {
                return this.txtDescription.Text;
            }
            set
            {
                this.txtDescription.Text = value;
            }
        }
    }
}
