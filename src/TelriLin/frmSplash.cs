/*
 * A splash form with a single status label at its lower left, white on dark blue;
 * ChangeStatusLabel updates the text and pumps messages so it repaints during blocking work.
 */
using System;
using System.Windows.Forms;

namespace TelriLin
{
    public partial class frmSplash : Form
    {
        public frmSplash()
        {
            InitializeComponent();

            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.BackColor = System.Drawing.Color.FromArgb(255, 0, 30, 80);
        }

        public void ChangeStatusLabel(string StatusText)
        {
            this.lblStatus.Text = StatusText;
            Application.DoEvents();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {

        }
    }
}
