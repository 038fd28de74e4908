/*
 * Hour and minute spinners each sit hidden behind a panel; clicking the panel swaps the spinner
 * in, and spinner changes flow through the Hours and Minutes setters into UpdateDateTime.
 * UpdateDateTime places the end time on today or tomorrow, refreshes the labels and sets Value,
 * which raises OnChange. Minute overflow and underflow carry into the hour spinner. SetPeriod goes
 * the other way, turning a duration into spinner positions. Reveal and Dismiss slide the whole
 * page in or out on two timers, raising their events when the slide starts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Hush
{
	/// <summary>
	/// Page for entering an end time. Every edit is rolled to the next time that hour and
	/// minute occur, and is reported through OnChange.
	/// </summary>
	public class TimeEntry : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel pnlHour;
		private System.Windows.Forms.Label lblHour;
		private System.Windows.Forms.PictureBox picBorder1;
		private System.Windows.Forms.Panel pnlMin;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.PictureBox picBorder2;
		private NumberSpin spinHour; 
		private NumberSpin spinMin;
		private System.Windows.Forms.Label lblPeriod;
		private System.Windows.Forms.Label lblUntil;
		private System.Windows.Forms.Label lblColon;
		private System.Windows.Forms.Timer tmrReveal;
		private System.Windows.Forms.Timer tmrDismiss;
		private System.Windows.Forms.Label lblTomorrow;
		private System.Windows.Forms.PictureBox picPeriod;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblDateTime;

		public delegate void SetValue(DateTime value);
		public event SetValue OnDismiss;
		public event SetValue OnReveal;
		public event SetValue OnChange;
		/// <summary>
		/// Last end time worked out by UpdateDateTime. Until the first update it holds
		/// default(DateTime), and that value is what OnReveal and OnDismiss pass.
		/// </summary>
		private DateTime value;
		/// <summary>
		/// Raw spinner numbers rather than the end time. Writes go through the Minutes and Hours
		/// properties so that the labels and Value are recomputed.
		/// </summary>
		private int minutes;
		private int hours;

		public TimeEntry()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// Call the base class method.
			base.Dispose(disposing);
		}
		/// <summary>
		/// Turns a period into a clock time. For example, at 22:40 a period of 1 h 30 min sets the
		/// spinners to 0:10.
		/// </summary>
		public void SetPeriod(int hours, int minutes)
		{
			// Only the hour and minute of the sum reach the spinners. The date is dropped here and
			// decided again by UpdateDateTime.
			DateTime end=DateTime.Now;
			end=end.AddHours(hours);
			end=end.AddMinutes(minutes);
			spinHour.CurrentValue=end.Hour;
			spinMin.CurrentValue=end.Minute;
		}
		private void UpdateDateTime()
		{
			DateTime now=DateTime.Now;//Current date and time
			// The current second and its fraction are kept, so the value is never earlier than now
			// on the same minute. A time before now moves to tomorrow: at 23:00, an entry of 07:15
			// becomes 07:15 the next day.
			DateTime end=new DateTime(now.Year, now.Month, now.Day, hours, minutes, 0).AddTicks(now.Ticks%TimeSpan.TicksPerMinute);//Set device entry
			if(now>end)
			{
				end=end.AddDays(1);
				lblTomorrow.Visible=true;
			}
			else
				lblTomorrow.Visible=false;
			lblMin.Text=string.Format("{0:00}",minutes);
			lblHour.Text=string.Format("{0:00}",hours);
			// Uses the current culture's short date and time formats and shows the rolled date, so
			// a value carried to tomorrow shows tomorrow's date.
			lblDateTime.Text=end.ToShortDateString()+" "+end.ToShortTimeString();
			// Set after the labels, so OnChange carries the same end time the page is showing.
			Value=end;
		}
		#region Properties
		private DateTime Value
		{
			get {return value;}
			// OnChange is raised on every update, including each spinner step.
			set
			{
				this.value=value;
				if(OnChange!=null)
				{
					OnChange(value);
				}
			}

		}

		private int Minutes
		{
			get {return minutes;}
			set 
			{
				minutes=value;
				UpdateDateTime();
			}

		}
		private int Hours
		{
			get {return hours;}
			set 
			{
				hours=value;
				UpdateDateTime();
			}

		}
		#endregion
		#region Controls
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeEntry));
			this.pnlHour = new System.Windows.Forms.Panel();
			this.lblHour = new System.Windows.Forms.Label();
			this.picBorder1 = new System.Windows.Forms.PictureBox();
			this.pnlMin = new System.Windows.Forms.Panel();
			this.lblMin = new System.Windows.Forms.Label();
			this.picBorder2 = new System.Windows.Forms.PictureBox();
			this.lblPeriod = new System.Windows.Forms.Label();
			this.lblUntil = new System.Windows.Forms.Label();
			this.lblColon = new System.Windows.Forms.Label();
			this.tmrReveal = new System.Windows.Forms.Timer();
			this.tmrDismiss = new System.Windows.Forms.Timer();
			this.lblTomorrow = new System.Windows.Forms.Label();
			this.picPeriod = new System.Windows.Forms.PictureBox();
			this.spinHour = new Hush.NumberSpin();
			this.spinMin = new Hush.NumberSpin();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.pnlHour.SuspendLayout();
			this.pnlMin.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlHour
			// 
			this.pnlHour.BackColor = System.Drawing.Color.Transparent;
			this.pnlHour.Controls.Add(this.lblHour);
			this.pnlHour.Controls.Add(this.picBorder1);
			this.pnlHour.Location = new System.Drawing.Point(45, 62);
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
			this.lblHour.Text = "0";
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
			this.pnlMin.Location = new System.Drawing.Point(112, 62);
			this.pnlMin.Name = "pnlMin";
			this.pnlMin.Size = new System.Drawing.Size(60, 24);
			this.pnlMin.Click += new System.EventHandler(this.pnlMin_Click);
			// 
			// lblMin
			// 
			this.lblMin.BackColor = System.Drawing.Color.Transparent;
			this.lblMin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lblMin.Location = new System.Drawing.Point(1, 1);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(58, 22);
			this.lblMin.Text = "00";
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
			this.lblPeriod.Text = "Time:";
			// 
			// lblUntil
			// 
			this.lblUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblUntil.BackColor = System.Drawing.Color.Transparent;
			this.lblUntil.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.lblUntil.Location = new System.Drawing.Point(45, 146);
			this.lblUntil.Name = "lblUntil";
			this.lblUntil.Size = new System.Drawing.Size(75, 13);
			this.lblUntil.Text = "Run mode until:";
			// 
			// lblColon
			// 
			this.lblColon.BackColor = System.Drawing.Color.Transparent;
			this.lblColon.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lblColon.Location = new System.Drawing.Point(104, 62);
			this.lblColon.Name = "lblColon";
			this.lblColon.Size = new System.Drawing.Size(10, 20);
			this.lblColon.Text = ":";
			// 
			// tmrReveal
			// 
			this.tmrReveal.Interval = 33;
			this.tmrReveal.Tick += new System.EventHandler(this.tmrReveal_Tick);
			// 
			// tmrDismiss
			// 
			this.tmrDismiss.Interval = 16;
			this.tmrDismiss.Tick += new System.EventHandler(this.tmrDismiss_Tick);
			// 
			// lblTomorrow
			// 
			this.lblTomorrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTomorrow.BackColor = System.Drawing.Color.Transparent;
			this.lblTomorrow.Location = new System.Drawing.Point(172, 66);
			this.lblTomorrow.Name = "lblTomorrow";
			this.lblTomorrow.Size = new System.Drawing.Size(70, 20);
			this.lblTomorrow.Text = "tomorrow";
			this.lblTomorrow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblTomorrow.Visible = false;
			// 
			// picPeriod
			// 
			this.picPeriod.BackColor = System.Drawing.Color.Transparent;
			this.picPeriod.Image = ((System.Drawing.Image)(resources.GetObject("picPeriod.Image")));
			this.picPeriod.Location = new System.Drawing.Point(10, 88);
			this.picPeriod.Name = "picPeriod";
			this.picPeriod.Size = new System.Drawing.Size(30, 30);
			this.picPeriod.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picPeriod.Click += new System.EventHandler(this.picPeriod_Click);
			// 
			// spinHour
			// 
			this.spinHour.BackColor = System.Drawing.Color.Transparent;
			this.spinHour.Location = new System.Drawing.Point(45, 3);
			this.spinHour.MaxValue = 23;
			this.spinHour.Name = "spinHour";
			this.spinHour.Size = new System.Drawing.Size(60, 140);
			this.spinHour.TabIndex = 8;
			this.spinHour.Visible = false;
			this.spinHour.OnOverflow += new Hush.NumberSpin.SetValue(this.spinHour_OnOverflow);
			this.spinHour.OnDismiss += new Hush.NumberSpin.SetValue(this.spinHour_OnDismiss);
			this.spinHour.OnChange += new Hush.NumberSpin.SetValue(this.spinHour_OnChange);
			this.spinHour.OnUnderflow += new Hush.NumberSpin.SetValue(this.spinHour_OnUnderflow);
			this.spinHour.OnReveal += new Hush.NumberSpin.SetValue(this.spinHour_OnReveal);
			// 
			// spinMin
			// 
			this.spinMin.BackColor = System.Drawing.Color.Transparent;
			this.spinMin.CurrentValue = 55;
			this.spinMin.Location = new System.Drawing.Point(112, 3);
			this.spinMin.Name = "spinMin";
			this.spinMin.Size = new System.Drawing.Size(60, 140);
			this.spinMin.TabIndex = 7;
			this.spinMin.Visible = false;
			this.spinMin.OnOverflow += new Hush.NumberSpin.SetValue(this.spinMin_OnOverflow);
			this.spinMin.OnDismiss += new Hush.NumberSpin.SetValue(this.spinMin_OnDismiss);
			this.spinMin.OnChange += new Hush.NumberSpin.SetValue(this.spinMin_OnChange);
			this.spinMin.OnUnderflow += new Hush.NumberSpin.SetValue(this.spinMin_OnUnderflow);
			this.spinMin.OnReveal += new Hush.NumberSpin.SetValue(this.spinMin_OnReveal);
			// 
			// lblDateTime
			// 
			this.lblDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDateTime.BackColor = System.Drawing.Color.Transparent;
			this.lblDateTime.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.lblDateTime.Location = new System.Drawing.Point(113, 146);
			this.lblDateTime.Name = "lblDateTime";
			this.lblDateTime.Size = new System.Drawing.Size(129, 14);
			this.lblDateTime.Text = "88/88/8888  88:88 PM";
			// 
			// TimeEntry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lblDateTime);
			this.Controls.Add(this.picPeriod);
			this.Controls.Add(this.pnlHour);
			this.Controls.Add(this.pnlMin);
			this.Controls.Add(this.spinHour);
			this.Controls.Add(this.spinMin);
			this.Controls.Add(this.lblPeriod);
			this.Controls.Add(this.lblColon);
			this.Controls.Add(this.lblTomorrow);
			this.Controls.Add(this.lblUntil);
			this.Name = "TimeEntry";
			this.Size = new System.Drawing.Size(240, 160);
			this.pnlHour.ResumeLayout(false);
			this.pnlMin.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		private void pnlHour_Click(object sender, System.EventArgs e)
		{
			// The spinner opens over the panel's area, and the panel is hidden until
			// spinHour_OnDismiss shows it again.
			spinHour.Reveal(lblHour.Size);
			pnlHour.Visible=false;
		}

		private void pnlMin_Click(object sender, System.EventArgs e)
		{
			spinMin.Reveal(lblMin.Size);
			pnlMin.Visible=false;
		}
		#endregion
		#region Spinners
		private void spinHour_OnChange(int value)
		{
			Hours=spinHour.CurrentValue;
		}

		private void spinHour_OnDismiss(int value)
		{
			pnlHour.Visible=true;
		}

		private void spinHour_OnOverflow(int value)
		{
			// Stepping past 23 wraps to the spinner's MinValue. The minute is left unchanged.
			spinHour.CurrentValue=spinHour.MinValue;
		}

		private void spinHour_OnReveal(int value)
		{
		}

		private void spinHour_OnUnderflow(int value)
		{
			// Stepping below the lowest hour wraps to MaxValue, 23, and the minute is left
			// unchanged.
			spinHour.CurrentValue=spinHour.MaxValue;
		}

		private void spinMin_OnUnderflow(int value)
		{
			// Stops at 00:00 instead of wrapping round to 23:59.
			if(spinHour.CurrentValue==0&&spinMin.CurrentValue==0)
				return;
			// Borrows an hour. For example, 5:00 stepping down becomes 4:59.
			spinHour.CurrentValue-=1;
			// The minute is set after the hour has moved, so 5:00 reads 4:59 rather than 5:59.
			spinMin.CurrentValue=spinMin.MaxValue;
		}

		private void spinMin_OnReveal(int value)
		{
		}

		private void spinMin_OnOverflow(int value)
		{
			// Carries into the hour. For example, 4:59 stepping up becomes 5:00.
			spinHour.CurrentValue+=1;
			spinMin.CurrentValue=spinMin.MinValue;
		}

		private void spinMin_OnDismiss(int value)
		{
			pnlMin.Visible=true;
		}

		private void spinMin_OnChange(int value)
		{
			// Recomputes the end time through the Minutes setter, which raises OnChange for every
			// step.
			Minutes=spinMin.CurrentValue;
		}
		#endregion
		#region Reveal, Dismiss
		public void Reveal()
		{
			this.BringToFront();
			// The page starts fully off the left edge and slides in 10 px every 33 ms. At a width
			// of 240 that takes 24 ticks.
			this.Left=-1*this.Width;
			this.Visible=true;
			tmrReveal.Enabled=true;
			// OnReveal is raised as the slide starts, not when it finishes.
			if(OnReveal!=null)
				OnReveal(value);
		}

		private void tmrReveal_Tick(object sender, System.EventArgs e)
		{
			if(this.Left<0)
				this.Left+=10;
			// The clamp to 0 covers widths that are not a multiple of 10, so the slide never goes
			// past the left edge.
			if(this.Left>=0)
			{
				this.Left=0;
				tmrReveal.Enabled=false;
			}
		}

		public void Dismiss()
		{
			// Starts from wherever Left currently is. Unlike Reveal, it does not reset the
			// position or bring the control to the front.
			tmrDismiss.Enabled=true;
			// OnDismiss is raised at once. The control is hidden only when the slide-out reaches
			// -Width.
			if(OnDismiss!=null)
				OnDismiss(value);
		}

		private void tmrDismiss_Tick(object sender, System.EventArgs e)
		{
			// Slides out 15 px every 16 ms and snaps to -Width in case the last step overshoots.
			if(this.Left>-1*this.Width)
				this.Left-=15;
			if(this.Left<=-1*this.Width)
			{
				this.Left=-1*this.Width;
				tmrDismiss.Enabled=false;
				this.Visible=false;
			}
		}
		#endregion
		#region Picture box
		/// <summary>
		/// Dismissing raises OnDismiss, and the form's handler for that event then reveals the
		/// period page with the same period.
		/// </summary>
		private void picPeriod_Click(object sender, System.EventArgs e)
		{
			//Return to Period page
			Dismiss();
		}
		#endregion
	}
}
