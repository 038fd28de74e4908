using HushLib;

namespace Hush
{
    partial class PeriodEntry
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriodEntry));
            this.picTime = new System.Windows.Forms.PictureBox();
            this.pnlHour = new System.Windows.Forms.Panel();
            this.lblHour = new System.Windows.Forms.Label();
            this.picBorder1 = new System.Windows.Forms.PictureBox();
            this.pnlMin = new System.Windows.Forms.Panel();
            this.lblMin = new System.Windows.Forms.Label();
            this.picBorder2 = new System.Windows.Forms.PictureBox();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.tmrFlexi = new System.Windows.Forms.Timer();
            this.tmrDismiss = new System.Windows.Forms.Timer();
            this.tmrReveal = new System.Windows.Forms.Timer();
            this.flexiSlide1 = new FlexiSlide();
            this.spinHour = new Hush.NumberSpin();
            this.spinMin = new Hush.NumberSpin();
            this.pnlHour.SuspendLayout();
            this.pnlMin.SuspendLayout();
            this.SuspendLayout();
            // 
            // picTime
            // 
            this.picTime.BackColor = System.Drawing.Color.Transparent;
            this.picTime.Image = ((System.Drawing.Image)(resources.GetObject("picTime.Image")));
            this.picTime.Location = new System.Drawing.Point(10, 88);
            this.picTime.Name = "picTime";
            this.picTime.Size = new System.Drawing.Size(30, 30);
            this.picTime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTime.Click += new System.EventHandler(this.picTime_Click);
            // 
            // pnlHour
            // 
            this.pnlHour.BackColor = System.Drawing.Color.Transparent;
            this.pnlHour.Controls.Add(this.lblHour);
            this.pnlHour.Controls.Add(this.picBorder1);
            this.pnlHour.Location = new System.Drawing.Point(49, 62);
            this.pnlHour.Name = "pnlHour";
            this.pnlHour.Size = new System.Drawing.Size(60, 24);
            this.pnlHour.Click += new System.EventHandler(this.pnlHour_Click);
            // 
            // lblHour
            // 
            this.lblHour.BackColor = System.Drawing.Color.Transparent;
            this.lblHour.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblHour.Location = new System.Drawing.Point(1, 1);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(58, 22);
            this.lblHour.Text = "0 hrs";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblHour.Click += new System.EventHandler(this.pnlHour_Click);
            // 
            // picBorder1
            // 
            this.picBorder1.BackColor = System.Drawing.Color.Black;
            this.picBorder1.Location = new System.Drawing.Point(0, 0);
            this.picBorder1.Name = "picBorder1";
            this.picBorder1.Size = new System.Drawing.Size(60, 24);
            // 
            // pnlMin
            // 
            this.pnlMin.BackColor = System.Drawing.Color.Transparent;
            this.pnlMin.Controls.Add(this.lblMin);
            this.pnlMin.Controls.Add(this.picBorder2);
            this.pnlMin.Location = new System.Drawing.Point(111, 62);
            this.pnlMin.Name = "pnlMin";
            this.pnlMin.Size = new System.Drawing.Size(60, 24);
            this.pnlMin.Click += new System.EventHandler(this.pnlMin_Click);
            // 
            // lblMin
            // 
            this.lblMin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblMin.Location = new System.Drawing.Point(1, 1);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(58, 22);
            this.lblMin.Text = "0 min";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblMin.Click += new System.EventHandler(this.pnlMin_Click);
            // 
            // picBorder2
            // 
            this.picBorder2.BackColor = System.Drawing.Color.Black;
            this.picBorder2.Location = new System.Drawing.Point(0, 0);
            this.picBorder2.Name = "picBorder2";
            this.picBorder2.Size = new System.Drawing.Size(60, 24);
            // 
            // lblPeriod
            // 
            this.lblPeriod.BackColor = System.Drawing.Color.Transparent;
            this.lblPeriod.Location = new System.Drawing.Point(3, 65);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(52, 20);
            this.lblPeriod.Text = "Period:";
            // 
            // tmrFlexi
            // 
            this.tmrFlexi.Interval = 300;
            this.tmrFlexi.Tick += new System.EventHandler(this.tmrFlexi_Tick);
            // 
            // tmrDismiss
            // 
            this.tmrDismiss.Interval = 16;
            this.tmrDismiss.Tick += new System.EventHandler(this.tmrDismiss_Tick);
            // 
            // tmrReveal
            // 
            this.tmrReveal.Interval = 33;
            this.tmrReveal.Tick += new System.EventHandler(this.tmrReveal_Tick);
            // 
            // flexiSlide1
            // 
            this.flexiSlide1.BackColor = System.Drawing.Color.Transparent;
            this.flexiSlide1.Location = new System.Drawing.Point(178, 0);
            this.flexiSlide1.Name = "flexiSlide1";
            this.flexiSlide1.Size = new System.Drawing.Size(60, 151);
            this.flexiSlide1.TabIndex = 5;
            this.flexiSlide1.ScrollerMoved += new FlexiSlide.PercentOffset(this.flexiSlide1_ScrollerMoved);
            // 
            // spinHour
            // 
            this.spinHour.BackColor = System.Drawing.Color.Transparent;
            this.spinHour.Location = new System.Drawing.Point(49, 3);
            this.spinHour.MaxValue = 23;
            this.spinHour.Name = "spinHour";
            this.spinHour.Size = new System.Drawing.Size(60, 140);
            this.spinHour.TabIndex = 10;
            this.spinHour.Visible = false;
            this.spinHour.OnDismiss += new Hush.NumberSpin.SetValue(this.spinHour_OnDismiss);
            this.spinHour.OnChange += new Hush.NumberSpin.SetValue(this.spinHour_OnChange);
            // 
            // spinMin
            // 
            this.spinMin.BackColor = System.Drawing.Color.Transparent;
            this.spinMin.CurrentValue = 55;
            this.spinMin.Location = new System.Drawing.Point(111, 3);
            this.spinMin.Name = "spinMin";
            this.spinMin.Size = new System.Drawing.Size(60, 140);
            this.spinMin.TabIndex = 8;
            this.spinMin.Visible = false;
            this.spinMin.OnOverflow += new Hush.NumberSpin.SetValue(this.spinMin_OnOverflow);
            this.spinMin.OnDismiss += new Hush.NumberSpin.SetValue(this.spinMin_OnDismiss);
            this.spinMin.OnChange += new Hush.NumberSpin.SetValue(this.spinMin_OnChange);
            this.spinMin.OnUnderflow += new Hush.NumberSpin.SetValue(this.spinMin_OnUnderflow);
            // 
            // PeriodEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picTime);
            this.Controls.Add(this.pnlHour);
            this.Controls.Add(this.pnlMin);
            this.Controls.Add(this.flexiSlide1);
            this.Controls.Add(this.spinHour);
            this.Controls.Add(this.spinMin);
            this.Controls.Add(this.lblPeriod);
            this.Name = "PeriodEntry";
            this.Size = new System.Drawing.Size(240, 151);
            this.pnlHour.ResumeLayout(false);
            this.pnlMin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picTime;
        private System.Windows.Forms.Panel pnlHour;
        private System.Windows.Forms.Label lblHour;
        private System.Windows.Forms.PictureBox picBorder1;
        private System.Windows.Forms.Panel pnlMin;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.PictureBox picBorder2;
        private FlexiSlide flexiSlide1;
        private Hush.NumberSpin spinHour;
        private Hush.NumberSpin spinMin;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Timer tmrFlexi;
        private System.Windows.Forms.Timer tmrDismiss;
        private System.Windows.Forms.Timer tmrReveal;
    }
}
