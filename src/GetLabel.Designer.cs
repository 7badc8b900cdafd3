namespace PTouchLabel
{
    partial class GetLabel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Bstars = new System.Windows.Forms.Label();
            this.Wstars = new System.Windows.Forms.Label();
            this.continuous = new System.Windows.Forms.CheckBox();
            this.highquality = new System.Windows.Forms.CheckBox();
            this.filePath = new System.Windows.Forms.OpenFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.print = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Bstars
            // 
            this.Bstars.Font = new System.Drawing.Font("Segoe UI Symbol", 12F);
            this.Bstars.Location = new System.Drawing.Point(12, 530);
            this.Bstars.Name = "Bstars";
            this.Bstars.Size = new System.Drawing.Size(80, 20);
            this.Bstars.Text = "★★★★★";
            this.Bstars.Visible = false;
            // 
            // Wstars
            // 
            this.Wstars.Font = new System.Drawing.Font("Segoe UI Symbol", 12F);
            this.Wstars.Location = new System.Drawing.Point(98, 530);
            this.Wstars.Name = "Wstars";
            this.Wstars.Size = new System.Drawing.Size(80, 20);
            this.Wstars.Text = "☆☆☆☆☆";
            this.Wstars.Visible = false;
            // 
            // continuous
            // 
            this.continuous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.continuous.Location = new System.Drawing.Point(12, 530);
            this.continuous.Name = "continuous";
            this.continuous.Size = new System.Drawing.Size(140, 24);
            this.continuous.Text = "Continuous printing";
            // 
            // highquality
            // 
            this.highquality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.highquality.Location = new System.Drawing.Point(158, 530);
            this.highquality.Name = "highquality";
            this.highquality.Size = new System.Drawing.Size(100, 24);
            this.highquality.Text = "High quality";
            // 
            // filePath
            // 
            this.filePath.Filter = "P-touch templates (*.lbx, *.lbl)|*.lbx;*.lbl|All files (*.*)|*.*";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(460, 508);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // print
            // 
            this.print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.print.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.print.Location = new System.Drawing.Point(316, 530);
            this.print.Name = "print";
            this.print.Size = new System.Drawing.Size(75, 24);
            this.print.Text = "Print";
            // 
            // cancel
            // 
            this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(397, 530);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 24);
            this.cancel.Text = "Cancel";
            // 
            // GetLabel
            // 
            this.AcceptButton = this.print;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(484, 561);
            this.Controls.Add(this.Bstars);
            this.Controls.Add(this.Wstars);
            this.Controls.Add(this.continuous);
            this.Controls.Add(this.highquality);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.print);
            this.Controls.Add(this.cancel);
            this.Name = "GetLabel";
            this.Text = "PTouch Label";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label Bstars;
        public System.Windows.Forms.Label Wstars;
        public System.Windows.Forms.CheckBox continuous;
        public System.Windows.Forms.CheckBox highquality;
        public System.Windows.Forms.OpenFileDialog filePath;
        public System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button print;
        private System.Windows.Forms.Button cancel;
    }
}
