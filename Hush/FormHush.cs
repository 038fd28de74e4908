/*
 * Lets the user pick a quiet mode and a period, then applies the mode at once and schedules a
 * companion program to run when the period ends. The modes are silent, vibrate, and flight where
 * the phone status can be read. The period can be entered as a duration or as an end time. Both
 * entry pages share the hours and minutes fields: each page's change event writes them, and each
 * page's dismiss event hands them to the other page before revealing it. Load reads the stored
 * settings through SettingsManager, and OK writes them back before scheduling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HushLib;
namespace Hush
{
	public class FormHush : System.Windows.Forms.Form
	{
		/// <summary>
		/// Module path with "Hush.exe" replaced by "HushEvent.exe", set in the constructor; every
		/// RunAppAtTime call in this form schedules this path.
		/// </summary>
		private string appName = "";
		private System.Windows.Forms.Label lblOperation;
		private ButtonStrip buttonStrip1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool allowFlightOption = true;
		private TimeEntry timeEntry1;
		private PeriodEntry periodEntry1;
		private System.Windows.Forms.Label lblLicensed;
		/// <summary>
		/// Current period shared by both entry pages; OK rejects a period of zero.
		/// </summary>
		private int minutes;
		private int hours;

		public FormHush()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			appName=Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			appName=appName.Replace("Hush.exe", "HushEvent.exe");
			
			//Check for sound support
			StaticUtils.GetSoundStatus();

			//Check for flight mode support
			// Flight mode is offered only when the phone status can be read, meaning anything
			// other than "Unknown".
			allowFlightOption=(StaticUtils.GetPhoneStatus()!="Unknown");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Hush.FormHush));
			this.lblOperation = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.periodEntry1 = new Hush.PeriodEntry();
			this.timeEntry1 = new Hush.TimeEntry();
			this.buttonStrip1 = new Hush.ButtonStrip();
			this.lblLicensed = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblOperation
			// 
			this.lblOperation.BackColor = System.Drawing.Color.Transparent;
			this.lblOperation.Location = new System.Drawing.Point(3, 14);
			this.lblOperation.Name = "lblOperation";
			this.lblOperation.Size = new System.Drawing.Size(52, 20);
			this.lblOperation.Text = "Mode:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(48, 213);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(61, 22);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(111, 213);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(61, 22);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 244);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(240, 50);
			// 
			// periodEntry1
			// 
			this.periodEntry1.Location = new System.Drawing.Point(0, 54);
			this.periodEntry1.Name = "periodEntry1";
			this.periodEntry1.Size = new System.Drawing.Size(240, 150);
			this.periodEntry1.TabIndex = 28;
			this.periodEntry1.OnDismiss += new Hush.PeriodEntry.SetValue(this.periodEntry1_OnDismiss);
			this.periodEntry1.OnChange += new Hush.PeriodEntry.SetValue(this.periodEntry1_OnChange);
			this.periodEntry1.OnReveal += new Hush.PeriodEntry.SetValue(this.periodEntry1_OnReveal);
			// 
			// timeEntry1
			// 
			this.timeEntry1.Location = new System.Drawing.Point(-245, 54);
			this.timeEntry1.Name = "timeEntry1";
			this.timeEntry1.Size = new System.Drawing.Size(240, 150);
			this.timeEntry1.TabIndex = 23;
			this.timeEntry1.Visible = false;
			this.timeEntry1.OnDismiss += new Hush.TimeEntry.SetValue(this.timeEntry1_OnDismiss);
			this.timeEntry1.OnChange += new Hush.TimeEntry.SetValue(this.timeEntry1_OnChange);
			this.timeEntry1.OnReveal += new Hush.TimeEntry.SetValue(this.timeEntry1_OnReveal);
			// 
			// buttonStrip1
			// 
			this.buttonStrip1.BackColor = System.Drawing.Color.Transparent;
			this.buttonStrip1.Location = new System.Drawing.Point(50, 1);
			this.buttonStrip1.Name = "buttonStrip1";
			this.buttonStrip1.Size = new System.Drawing.Size(135, 50);
			this.buttonStrip1.TabIndex = 13;
			// 
			// lblLicensed
			// 
			this.lblLicensed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblLicensed.ForeColor = System.Drawing.Color.Silver;
			this.lblLicensed.Location = new System.Drawing.Point(173, 217);
			this.lblLicensed.Name = "lblLicensed";
			this.lblLicensed.Size = new System.Drawing.Size(67, 18);
			this.lblLicensed.Text = "Not licensed";
			// 
			// FormHush
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.periodEntry1);
			this.Controls.Add(this.timeEntry1);
			this.Controls.Add(this.buttonStrip1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblOperation);
			this.Controls.Add(this.lblLicensed);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormHush";
			this.Text = "Hush";
			this.Load += new System.EventHandler(this.Hush_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			Application.Run(new FormHush());
		}

		private void Hush_Load(object sender, System.EventArgs e)
		{
			// Strip index 2 is the flight option, hidden unless allowed; the index order matches
			// the modes array in btnOK_Click.
			buttonStrip1.pictures[2].Visible=allowFlightOption;
			buttonStrip1.SetSelectedIndex(SettingsManager.Instance.LastOperation);
			buttonStrip1.labels[2].Visible=allowFlightOption;
			buttonStrip1.labels[0].Visible=true;
			buttonStrip1.labels[1].Visible=true;
			hours=HushLib.SettingsManager.Instance.PeriodHours;
			minutes=HushLib.SettingsManager.Instance.PeriodMins;

			// A stored OperationTime other than MinValue means a change is still pending; on Yes
			// it is brought forward to run almost at once.
			if( (SettingsManager.Instance.OperationTime!=DateTime.MinValue) && (DialogResult.Yes == MessageBox.Show(string.Format("Pending mode change @\r\n{1}\r\n\r\nDo you want to run\r\nthe change now?", SettingsManager.Instance.ToStatus.ToUpper(),
					  SettingsManager.Instance.OperationTime), "mobile HUSH", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ) )
			{
				// The MinValue call comes first. Then the stored time is set 2 s ahead and saved
				// before the new run is scheduled 1 s ahead, so the saved settings are in place
				// when that run can start.
				StaticUtils.RunAppAtTime(appName, DateTime.MinValue);
				SettingsManager.Instance.OperationTime=DateTime.Now.AddSeconds(2);
				SettingsManager.Instance.Save();
				StaticUtils.RunAppAtTime(appName, DateTime.Now.AddSeconds(1));
			}
			// Any exception here is swallowed, so lblLicensed stays visible. The label is hidden
			// only when the value from LAC is non-empty and not "MobileHash", and VAC returns
			// true.
			try
			{
				Hushx h=new Hushx();
				string imei=h.LAC("");
				if(imei.Length>0&&imei!="MobileHash")
				{
					h.CCF(false, imei);
					string license=h.GRC();
					if(h.VAC(license, imei))
					{
						lblLicensed.Visible=false;
					}
				}
			}
			catch(Exception)
			{
			}
			// Sits after the try block, so the period page gets the stored hours and minutes even
			// when the calls above throw.
			periodEntry1.SetPeriod(hours, minutes);
		}
		public int Minutes
		{
			get 
			{
				return minutes;
			}
			set 
			{
				minutes=value;
			}
		}
		public int Hours
		{
			get 
			{
				return hours;
			}
			set 
			{
				hours=value;
			}
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Example: 1 h 30 min chosen at 14:00 gives opTime 15:30; 0 h 0 min stops here with a
			// message and saves nothing.
			TimeSpan period= new TimeSpan(hours, minutes, 0);
			if(period.TotalMinutes==0)
			{
				MessageBox.Show("Sorry, a period must \r\nbe specified before\r\nyou can click \"OK\".", "Hush - Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			SettingsManager.Instance.PeriodHours=hours;
			SettingsManager.Instance.PeriodMins=minutes;
			SettingsManager.Instance.LastOperation=buttonStrip1.selectedItem;
			string[] modes={"Silent", "Vibrate", "Flight"};
			DateTime opTime = DateTime.Now.Add(period);
			// Flight is applied now with SetPhoneStatus, and "On" is stored as ToStatus for the
			// scheduled run.
			if(modes[buttonStrip1.selectedItem]=="Flight")
			{
				SettingsManager.Instance.FromStatus="Flight";
				SettingsManager.Instance.ToStatus="On";
				StaticUtils.SetPhoneStatus(SettingsManager.Instance.FromStatus);
			}
			else
			{
				// ToStatus holds the sound status read before the change; FromStatus holds the one
				// read back after it.
				SettingsManager.Instance.ToStatus=StaticUtils.GetSoundStatus();
				StaticUtils.SetSoundStatus(modes[buttonStrip1.selectedItem]);
				SettingsManager.Instance.FromStatus=StaticUtils.GetSoundStatus();
			}
			SettingsManager.Instance.OperationTime=opTime;
			SettingsManager.Instance.Save();//Write user-selected settings
			StaticUtils.RunAppAtTime(appName, SettingsManager.Instance.OperationTime);
			Close();
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		private void timeEntry1_OnChange(DateTime value)
		{
			// TimeEntry always keeps its value within the next day, so only Hours and Minutes are
			// used. For example, at 22:00 an end time of 06:30 tomorrow gives 8 h 30 min. The end
			// time was worked out a moment before now, so the difference is rounded to the minute.
			TimeSpan nowDif=TimeSpan.FromMinutes(Math.Round(value.Subtract(DateTime.Now).TotalMinutes));
			Hours=nowDif.Hours;
			Minutes=nowDif.Minutes;
		}
		/// <summary>
		/// Each dismiss hands the shared period to the other page and reveals it if hidden; each
		/// reveal dismisses the other page, so the two pages swap places.
		/// </summary>
		private void timeEntry1_OnDismiss(DateTime value)
		{
			periodEntry1.SetPeriod(Hours, Minutes);
			if(!periodEntry1.Visible)
				periodEntry1.Reveal();
		}
		private void timeEntry1_OnReveal(DateTime value)
		{
			periodEntry1.Dismiss();//Go to Time page
		}
		private void periodEntry1_OnChange(int hours, int minutes)
		{
			Hours=hours;
			Minutes=minutes;
		}
		private void periodEntry1_OnDismiss(int hours, int minutes)
		{
			timeEntry1.SetPeriod(Hours, Minutes);
			if(!timeEntry1.Visible)
				timeEntry1.Reveal();
		}
		private void periodEntry1_OnReveal(int hours, int minutes)
		{
			timeEntry1.Dismiss();
		}
	}
}
