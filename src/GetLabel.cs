/*
 * A Windows Forms window that builds its controls through InitializeComponent.
 */
using System.Windows.Forms;

namespace PTouchLabel
{
    public partial class GetLabel : Form
    {
        public GetLabel()
        {
            InitializeComponent();
        }
    }
}
