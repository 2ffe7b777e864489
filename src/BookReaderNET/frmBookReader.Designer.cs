namespace BookReaderNET
{
    partial class frmBookReader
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBookReader));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.lblStatus = new System.Windows.Forms.Label();
            this.wwwBookReader = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wwwBookReader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pbxLogo);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.lblStatus);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.wwwBookReader);
            this.toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(446, 312);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(446, 337);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 288);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(318, 15);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Initializing Book Reader Browser, this may take a moment...";
            // 
            // wwwBookReader
            // 
            this.wwwBookReader.AllowExternalDrop = true;
            this.wwwBookReader.CreationProperties = null;
            this.wwwBookReader.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wwwBookReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wwwBookReader.Location = new System.Drawing.Point(0, 0);
            this.wwwBookReader.Margin = new System.Windows.Forms.Padding(4);
            this.wwwBookReader.Name = "wwwBookReader";
            this.wwwBookReader.Size = new System.Drawing.Size(446, 312);
            this.wwwBookReader.TabIndex = 0;
            this.wwwBookReader.Visible = false;
            this.wwwBookReader.ZoomFactor = 1D;
            this.wwwBookReader.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.wwwBookReader_NavigationCompleted);
            // 
            // pbxLogo
            // 
            this.pbxLogo.Location = new System.Drawing.Point(114, 59);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new System.Drawing.Size(100, 50);
            this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxLogo.TabIndex = 1;
            this.pbxLogo.TabStop = false;
            // 
            // frmBookReader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 337);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmBookReader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wwwBookReader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private Microsoft.Web.WebView2.WinForms.WebView2 wwwBookReader;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.PictureBox pbxLogo;
    }
}
