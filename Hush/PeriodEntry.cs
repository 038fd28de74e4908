/*
 * Lets the user enter a period as hours and minutes, shown in two labels that each open a
 * NumberSpin, plus a slider that steps the minutes while held. The spins hold the values: their
 * OnChange events copy them into Hours and Minutes, which refresh the labels and raise this
 * control's OnChange. Minute overflow and underflow carry into the hour spin. The control slides
 * in from and out to the left through Reveal and Dismiss.
 */
using System;
using System.Windows.Forms;
using HushLib;

namespace Hush
{
    public partial class PeriodEntry : UserControl
    {

        #region Events
        public delegate void SetValue(int hours, int minutes);

        public event SetValue OnDismiss;
        public event SetValue OnReveal;
        public event SetValue OnChange;
        #endregion Events
        
        private int minutes=0;
        private int hours=0;
        /// <summary>
        /// Counts consecutive ticks with the slider offset at 0 or 100; other handled offsets and
        /// releasing the slider reset it.
        /// </summary>
        private int hourCounter=0;
        public PeriodEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// While pressed, tmrFlexi polls the slider every 300 ms.
        /// </summary>
        private void flexiSlide1_ScrollerMoved(bool pressed, int position)
        {
            if (pressed == false)
            {
                this.tmrFlexi.Enabled = false;
                this.hourCounter = 0;
            }
            else
            {
                this.tmrFlexi.Enabled = true;
            }
        }

        /// <summary>
        /// Carry: 59 plus one adds an hour and restarts minutes at the minimum, 0.
        /// </summary>
        private void spinMin_OnOverflow(int value)
        {
            this.spinHour.CurrentValue += 1;
            this.spinMin.CurrentValue = spinMin.MinValue;
        }

        private void spinMin_OnUnderflow(int value)
        {
            // At 0 h 0 min there is nothing to borrow, so it returns; otherwise 2 h 0 min minus
            // one gives 1 h 59 min.
            if (this.spinHour.CurrentValue == 0 && this.spinMin.CurrentValue == 0)
            {
                return;
            }
            this.spinHour.CurrentValue -= 1;
            this.spinMin.CurrentValue = spinMin.MaxValue;
        }

        private void spinMin_OnChange(int value)
        {
            this.Minutes = spinMin.CurrentValue;
        }

        private void spinHour_OnChange(int value)
        {
            this.Hours = spinHour.CurrentValue;
        }

        /// <summary>
        /// Only raises OnChange; the property setters set the labels before calling it.
        /// </summary>
        private void UpdateDisplay()
        {
            if (this.OnChange != null) this.OnChange(hours, minutes);
        }
        #region Properties

        public int Minutes
        {
            get
            {
                return this.minutes;
            }
            set
            {
                this.minutes = value;
                this.lblMin.Text = string.Format("{0} min", minutes);
                this.UpdateDisplay();
            }
        }

        public int Hours
        {
            set
            {
                this.hours = value;
                this.lblHour.Text = string.Format("{0} hrs", hours);
                this.UpdateDisplay();
            }
            get
            {
                return this.hours;
            }
        }


        #endregion Properties

        /// <summary>
        /// Values pass through the spins' range rules: SetPeriod(1, 75) overflows the minutes and
        /// ends at 2 h 0 min.
        /// </summary>
        public void SetPeriod(int hours, int minutes)
        {
            this.spinHour.CurrentValue = hours;
            this.spinMin.CurrentValue = minutes;
        }

        /// <summary>
        /// spinMin_OnDismiss shows the panel again when the spin closes.
        /// </summary>
        private void pnlMin_Click(object sender, EventArgs e)
        {

            this.spinMin.Reveal(this.lblMin.Size);
            this.pnlMin.Visible = false;
        }

        private void pnlHour_Click(object sender, EventArgs e)
        {

            this.spinHour.Reveal(this.lblHour.Size);
            this.pnlHour.Visible = false;
        }

        private void spinMin_OnDismiss(int value)
        {
            this.pnlMin.Visible = true;
        }

        private void spinHour_OnDismiss(int value)
        {
            this.pnlHour.Visible = true;
        }

        /// <summary>
        /// Offsets 0 to 20 and 80 to 100 move minutes by ten, 30 to 40 and 60 to 70 by one; 50 and
        /// other values do nothing.
        /// </summary>
        private void tmrFlexi_Tick(object sender, EventArgs e)
        {
            int offset=this.flexiSlide1.CalcOffset();
            switch (offset)
            {
                case 0:
                    this.hourCounter++;
                        // From the third consecutive tick at this end, each tick adds an hour and
                        // zeroes the minutes.
                        if (this.hourCounter > 2)
                        {
                            this.spinHour.CurrentValue += 1;
                            this.spinMin.CurrentValue = 0;
                        }
                        else
                        {
                            // Rounds down to a multiple of ten first, so 37 becomes 30 then 40,
                            // and 55 becomes 60, which overflows into the hour.
                            this.spinMin.CurrentValue = (this.spinMin.CurrentValue / 10) * 10;
                            this.spinMin.CurrentValue += 10;
                        }
                break;
                case 10:
                case 20:
                        this.hourCounter = 0;
                        this.spinMin.CurrentValue = (this.spinMin.CurrentValue / 10) * 10;
                        this.spinMin.CurrentValue += 10;
                break;
                case 30:
                case 40:
                        this.hourCounter = 0;
                        this.spinMin.CurrentValue += 1; 
                break;
                case 60:
                case 70:
                        this.hourCounter = 0;
                        this.spinMin.CurrentValue -= 1;
                break;
                case 80:
                case 90:
                        this.hourCounter = 0;
                        this.spinMin.CurrentValue = (this.spinMin.CurrentValue / 10) * 10;
                        this.spinMin.CurrentValue -= 10;
                break;
                case 100:
                        this.hourCounter++;
                        if (this.hourCounter > 2)
                        {
                            this.spinHour.CurrentValue -= 1;
                            this.spinMin.CurrentValue = 0;
                        }
                        else
                        {
                            this.spinMin.CurrentValue = (this.spinMin.CurrentValue / 10) * 10;
                            this.spinMin.CurrentValue -= 10;
                        }

                break;

            }
        }

        /// <summary>
        /// OnReveal fires at once, not when the slide ends.
        /// </summary>
        public void Reveal()
        {
            this.BringToFront();
            this.Left = -1 * this.Width;
            this.Visible = true;
            this.tmrReveal.Enabled = true;
            if(this.OnReveal != null) this.OnReveal(hours,minutes);
        }

        /// <summary>
        /// Clamping at 0 stops exactly there even if the width is not a multiple of 10.
        /// </summary>
        private void tmrReveal_Tick(object sender, EventArgs e)
        {
            if (this.Left < 0)
            {
                this.Left += 10;
            }
            if (this.Left >= 0)
            {
                this.Left = 0;
                this.tmrReveal.Enabled = false;
            }
        }

        /// <summary>
        /// OnDismiss fires as closing starts; tmrDismiss then moves 15 px every 16 ms until Left is
        /// -Width and hides the control.
        /// </summary>
        public void Dismiss()
        {
            this.tmrDismiss.Enabled = true;
            if (this.OnDismiss != null) this.OnDismiss(hours, minutes);
        }

        private void tmrDismiss_Tick(object sender, EventArgs e)
        {
            if (this.Left > -1 * this.Width)
            {
                this.Left -= 15;
            }
            if (this.Left <= -1 * this.Width)
            {
                this.Left = -1 * this.Width;
                this.tmrDismiss.Enabled = false;
                this.Visible = false;
            }
        }

        private void picTime_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }
        

    }
}
