/*
 * Shows a two-digit number within a minimum and maximum, with up and down picture buttons, and
 * animates itself open from a small rectangle and closed again. CurrentValue is the single gate
 * for every change: in-range values are stored, shown and reported through OnChange, while
 * out-of-range ones are dropped and reported through OnUnderflow or OnOverflow so a host can carry
 * or wrap. Pressing a button steps once and starts tmrReset, which repeats the step until both
 * buttons are released. Reveal records the small size and start position that tmrDismiss later
 * shrinks back to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Hush
{
    public partial class NumberSpin : UserControl
    {

        #region Events
        /// <summary>
        /// OnChange, OnReveal and OnDismiss pass the accepted value; OnOverflow and OnUnderflow
        /// pass the rejected one.
        /// </summary>
        public delegate void SetValue(int value);

        public event SetValue OnDismiss;
        public event SetValue OnReveal;
        public event SetValue OnChange;
        public event SetValue OnOverflow;
        public event SetValue OnUnderflow;
        #endregion Events

        /// <summary>
        /// A width of -1 marks that the full bounds have not been captured by Reveal yet.
        /// </summary>
        private Size finalSize = new Size(-1,-1);
        private Size initialSize = new Size(10,10);
        /// <summary>
        /// These Size fields hold positions: Width stores Left and Height stores Top.
        /// </summary>
        private Size finalTop = new Size();
        private Size initialTop = new Size();

        private int currentValue=0;
        private int maxValue=59;
        private int minValue=0;

        private bool clickUp=false;
        private bool clickDown=false;
        public NumberSpin()
        {
            InitializeComponent();
            picUp.Image = Hush.Resource1.FlipUpUp;
            picDown.Image = Hush.Resource1.FlipDownUp;
            
        }


        #region Properties
        [DefaultValue(0)]
        public int CurrentValue
        {
            set
            {
                // The check is inclusive, so with the defaults both 0 and 59 are accepted; on
                // rejection currentValue and the label stay unchanged.
                if(value <= maxValue && value >=minValue)
                {
                    currentValue = value;
                    // Pads to two digits, so 5 shows as 05.
                    txtValue.Text = string.Format("{0:00}", currentValue);
                    if(OnChange != null)
                        OnChange(currentValue);
                }
                else
                {

                    if(value < minValue)
                    {
                        if(OnUnderflow != null)
                            OnUnderflow(value);
                    }
                    else
                    {
                        if(value > maxValue)
                        {
                            if(OnOverflow != null)
                                OnOverflow(value);
                        }
                    }

                }
            }
            get
            {
                return currentValue;
            }
        }

        /// <summary>
        /// MaxValue and MinValue are stored without checking each other or currentValue.
        /// </summary>
        [DefaultValue(59)]
        public int MaxValue
        {
            set
            {
                this.maxValue = value;
            }
            get
            {
                return maxValue;
            }
        }

        [DefaultValue(0)]
        public int MinValue
        {
            set
            {
                this.minValue = value;
            }
            get
            {
                return minValue;
            }
        }

        #endregion Properties
        #region Methods
        
        public void Reveal(Size initialSize)
        {
            this.initialSize = initialSize;
            
            // Only the first call captures the bounds and start position; later calls reuse them
            // and change only initialSize.
            if (this.finalSize.Width == -1)
            {
                    this.finalSize = new Size(this.Width, this.Height);
                    this.finalTop = new Size(this.Left, this.Top);
                    // Example: full bounds 60x140 at Left 111, Top 3 and a 58x22 initial size give
                    // a start Top of 3 + (140 - 22) / 2 = 62 and a start Left of 111 + (60 - 58) /
                    // 2 = 112, centring the small rectangle.
                    this.initialTop.Height = finalTop.Height  + (finalSize.Height - this.initialSize.Height)/2;
                    this.initialTop.Width = finalTop.Width + (finalSize.Width - this.initialSize.Width) / 2;
               
            }
            this.Top = initialTop.Height;
            this.Left = initialTop.Width; 
            this.Width = initialSize.Width;
            this.Height = initialSize.Height;
            this.Visible = true;
            this.tmrReveal.Enabled = true;

        }


        #endregion Methods

        /// <summary>
        /// Every 200 ms a held button steps again, giving auto-repeat, and a released one gets its
        /// raised image back; the timer stops once neither is held, so a short click gives one
        /// step.
        /// </summary>
        private void tmrReset_Tick(object sender, EventArgs e)
        {
            if (this.clickUp)
            { 
                this.CurrentValue += 1;
            }
            else
            {
                this.picUp.Image = Hush.Resource1.FlipUpUp;
            }
            if (this.clickDown)
            {
                this.CurrentValue -= 1;
            }
            else
            {
                this.picDown.Image = Hush.Resource1.FlipDownUp;
            }
            if (this.clickDown == false && this.clickUp == false) this.tmrReset.Enabled = false;
        }

        private void picUp_MouseDown(object sender, MouseEventArgs e)
        {
            this.clickUp = true;
            // The first step happens at once. Past MaxValue this fires OnOverflow instead of
            // changing the value.
            this.CurrentValue += 1;
            this.picUp.Image = Hush.Resource1.FlipUpDwn;
            tmrReset.Enabled = true;
        }

        private void picUp_MouseUp(object sender, MouseEventArgs e)
        {
            this.clickUp = false;
        }

        private void picDown_MouseDown(object sender, MouseEventArgs e)
        {
            this.clickDown = true;
            this.CurrentValue -= 1;
            this.picDown.Image = Hush.Resource1.FlipDownDwn;
            tmrReset.Enabled = true;
        }

        private void picDown_MouseUp(object sender, MouseEventArgs e)
        {
            this.clickDown = false;
        }

        /// <summary>
        /// Every 33 ms the size grows 6 px while Left and Top move back 3 px, half the growth,
        /// keeping the control centred; clamping lands each value exactly on its target, and
        /// OnReveal fires only once all four match.
        /// </summary>
        private void tmrReveal_Tick(object sender, EventArgs e)
        {
            if (this.Width < finalSize.Width) this.Width += 6;
            if (this.Width > finalSize.Width) this.Width = finalSize.Width;

            if (this.Height < finalSize.Height) this.Height += 6;
            if (this.Height > finalSize.Height) this.Height = finalSize.Height;

            if (this.Left > finalTop.Width) this.Left -= 3;
            if (this.Left < finalTop.Width) this.Left = finalTop.Width;

            if (this.Top > finalTop.Height ) this.Top -= 3;
            if (this.Top < finalTop.Height) this.Top = finalTop.Height;

            if (this.Height == finalSize.Height && this.Width == finalSize.Width && this.Top == finalTop.Height && this.Left == finalTop.Width)
            { 
                this.tmrReveal.Enabled = false;
                if (this.OnReveal != null) this.OnReveal(this.currentValue);
            }
        
        }

        private void txtValue_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the panel and its label, so clicking the shown number starts closing the
        /// control.
        /// </summary>
        private void pnlValue_Click(object sender, EventArgs e)
        {
            this.tmrDismiss.Enabled = true;
        }

        /// <summary>
        /// Mirror of tmrReveal_Tick every 16 ms, back to initialSize and initialTop, then hides the
        /// control and raises OnDismiss.
        /// </summary>
        private void tmrDismiss_Tick(object sender, EventArgs e)
        {
            if (this.Width > initialSize.Width) this.Width -= 6;
            if (this.Width < initialSize.Width) this.Width = initialSize.Width;

            if (this.Height > initialSize.Height) this.Height -= 6;
            if (this.Height < initialSize.Height) this.Height = initialSize.Height;

            if (this.Left < initialTop.Width) this.Left += 3;
            if (this.Left > initialTop.Width) this.Left = initialTop.Width;

            if (this.Top < initialTop.Height) this.Top += 3;
            if (this.Top > initialTop.Height) this.Top = initialTop.Height;

            if (this.Height == initialSize.Height && this.Width == initialSize.Width && this.Top == initialTop.Height && this.Left == initialTop.Width)
            {
                this.tmrDismiss.Enabled = false;
                this.Visible = false;
                if (this.OnDismiss != null) this.OnDismiss(this.currentValue);
            }
        }
    }
}
