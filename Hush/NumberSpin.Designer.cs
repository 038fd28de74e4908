namespace Hush
{
    partial class NumberSpin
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtValue = new System.Windows.Forms.Label();
            this.picDown = new System.Windows.Forms.PictureBox();
            this.picUp = new System.Windows.Forms.PictureBox();
            this.tmrReset = new System.Windows.Forms.Timer();
            this.tmrReveal = new System.Windows.Forms.Timer();
            this.pnlValue = new System.Windows.Forms.Panel();
            this.tmrDismiss = new System.Windows.Forms.Timer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.txtValue.Location = new System.Drawing.Point(1, 1);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(58, 38);
            this.txtValue.Text = "99";
            this.txtValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.txtValue.ParentChanged += new System.EventHandler(this.txtValue_ParentChanged);
            this.txtValue.Click += new System.EventHandler(this.pnlValue_Click);
            // 
            // picDown
            // 
            this.picDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picDown.Location = new System.Drawing.Point(0, 80);
            this.picDown.Name = "picDown";
            this.picDown.Size = new System.Drawing.Size(60, 60);
            this.picDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picDown_MouseDown);
            this.picDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picDown_MouseUp);
            // 
            // picUp
            // 
            this.picUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picUp.Location = new System.Drawing.Point(0, 0);
            this.picUp.Name = "picUp";
            this.picUp.Size = new System.Drawing.Size(60, 60);
            this.picUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picUp_MouseDown);
            this.picUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picUp_MouseUp);
            // 
            // tmrReset
            // 
            this.tmrReset.Interval = 200;
            this.tmrReset.Tick += new System.EventHandler(this.tmrReset_Tick);
            // 
            // tmrReveal
            // 
            this.tmrReveal.Interval = 33;
            this.tmrReveal.Tick += new System.EventHandler(this.tmrReveal_Tick);
            // 
            // pnlValue
            // 
            this.pnlValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlValue.Controls.Add(this.txtValue);
            this.pnlValue.Controls.Add(this.pictureBox1);
            this.pnlValue.Location = new System.Drawing.Point(0, 50);
            this.pnlValue.Name = "pnlValue";
            this.pnlValue.Size = new System.Drawing.Size(60, 40);
            this.pnlValue.Click += new System.EventHandler(this.pnlValue_Click);
            // 
            // tmrDismiss
            // 
            this.tmrDismiss.Interval = 16;
            this.tmrDismiss.Tick += new System.EventHandler(this.tmrDismiss_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(60, 40);
            // 
            // NumberSpin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlValue);
            this.Controls.Add(this.picUp);
            this.Controls.Add(this.picDown);
            this.Name = "NumberSpin";
            this.Size = new System.Drawing.Size(60, 140);
            this.pnlValue.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label txtValue;
        private System.Windows.Forms.PictureBox picDown;
        private System.Windows.Forms.PictureBox picUp;
        private System.Windows.Forms.Timer tmrReset;
        private System.Windows.Forms.Timer tmrReveal;
        private System.Windows.Forms.Panel pnlValue;
        private System.Windows.Forms.Timer tmrDismiss;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
