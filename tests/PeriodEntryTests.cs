/*
 * Drives the Period page of FormHush: the hour and minute spinners, opened by tapping their labels
 * and stepped by taps or held presses, and the FlexiSlide, which changes the period while its
 * scroller is held away from the middle. Results are read through Period(form) and form.Hours and
 * Minutes, with Pump letting the page's timers run.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HushLib;
using Xunit;

namespace Hush.Tests
{
    public class PeriodEntryTests : UiTest
    {
        /// <summary>
        /// Set by StartWith; xUnit makes a new instance for every test.
        /// </summary>
        private FormHush form;
        private PeriodEntry page;

        private void StartWith(int hours, int minutes)
        {
            SettingsManager.Instance.PeriodHours = hours;
            SettingsManager.Instance.PeriodMins = minutes;
            form = Start();
            page = Find<PeriodEntry>(form, "periodEntry1");
        }

        /// <summary>
        /// A short tap on whatever an open spinner shows at that height: its up arrow at 20, its
        /// down arrow at 120.
        /// </summary>
        private void Tap(string spinner, int y)
        {
            // GetChildAtPoint picks the child shown at height y in the open spinner. The event's y
            // is made relative to that child by taking off its Top.
            Control target = Find<NumberSpin>(page, spinner).GetChildAtPoint(new Point(30, y));
            Press(target, "MouseDown", y - target.Top);
            Press(target, "MouseUp", y - target.Top);
        }

        /// <summary>
        /// Moves the held scroller to y and keeps it there until the period reads as given;
        /// returns each period shown on the way.
        /// </summary>
        private List<string> HoldUntil(FlexiSlide slider, int y, string period)
        {
            List<string> seen = new List<string>();
            Press(slider, "MouseMove", y);
            Assert.True(Pump(5000, delegate
            {
                // Only changes are recorded, so each shown period appears once however many polls
                // see it.
                if (seen.Count == 0 || seen[seen.Count - 1] != Period(form))
                    seen.Add(Period(form));
                return Period(form) == period;
            }));
            return seen;
        }

        [Fact]
        public void Spinner_OpensOnTapStepsAndClosesOnValue()
        {
            StartWith(0, 0);
            NumberSpin spinHour = Find<NumberSpin>(page, "spinHour");
            Click(Find<Label>(page, "lblHour"));
            // 140 is the height of a fully open spinner, and the hour panel is hidden while it is
            // open.
            Assert.True(Pump(3000, () => spinHour.Height == 140));
            Assert.False(Find<Panel>(page, "pnlHour").Visible);
            Tap("spinHour", 20);
            Tap("spinHour", 20);
            // Two up taps give 2 hours, and clicking the value closes the spinner.
            Click(Find<Label>(spinHour, "txtValue"));
            Assert.True(Pump(3000, () => !spinHour.Visible));
            Assert.True(Find<Panel>(page, "pnlHour").Visible);
            Assert.Equal("2 hrs 0 min", Period(form));
            Assert.Equal(2, form.Hours);
        }

        [Fact]
        public void Spinner_RepeatsWhileHeld()
        {
            StartWith(0, 0);
            PictureBox up = Find<PictureBox>(Find<NumberSpin>(page, "spinMin"), "picUp");
            // A MouseDown with no MouseUp keeps the arrow stepping on its own.
            Press(up, "MouseDown", 30);
            Assert.True(Pump(3000, () => form.Minutes >= 4));
            Press(up, "MouseUp", 30);
            int held = form.Minutes;
            // Half a second with no change shows that MouseUp stopped the repeat.
            Pump(500);
            Assert.Equal(held, form.Minutes);
        }

        [Fact]
        public void Minutes_CarryBorrowAndStopAtZero()
        {
            StartWith(0, 59);
            NumberSpin spinMin = Find<NumberSpin>(page, "spinMin");
            Click(Find<Label>(page, "lblMin"));
            Assert.True(Pump(3000, () => spinMin.Height == 140));
            // 0:59 plus a minute carries to 1:00, a minute down borrows back, and from 0:00 a step
            // down stays at 0:00.
            Tap("spinMin", 20);
            Assert.Equal("1 hrs 0 min", Period(form));
            Tap("spinMin", 120);
            Assert.Equal("0 hrs 59 min", Period(form));
            spinMin.CurrentValue = 0;
            Tap("spinMin", 120);
            Assert.Equal("0 hrs 0 min", Period(form));
            Assert.Equal(0, form.Hours * 60 + form.Minutes);
        }

        [Fact]
        public void Slider_StepsWhileHeldAndStopsWhenReleased()
        {
            StartWith(1, 0);
            FlexiSlide slider = Find<FlexiSlide>(page, "flexiSlide1");
            // Grabbed in the middle, where it rests, and held at the top: ten minutes twice, then
            // whole hours.
            Press(slider, "MouseDown", 75);
            // At y 0 the scroller sits at the top, where CalcOffset gives 0.
            Assert.Equal(new[] { "1 hrs 0 min", "1 hrs 10 min", "1 hrs 20 min", "2 hrs 0 min" }, HoldUntil(slider, 0, "2 hrs 0 min"));
            Press(slider, "MouseUp", 0);
            // Once released, the scroller is back in the middle at offset 50.
            Assert.Equal(50, slider.CalcOffset());
            Pump(700);
            // The period stays where it was at release.
            Assert.Equal("2 hrs 0 min", Period(form));

            // Just below the middle it takes a minute a step; at the bottom, ten minutes.
            Press(slider, "MouseDown", 75);
            Assert.Equal(new[] { "2 hrs 0 min", "1 hrs 59 min" }, HoldUntil(slider, 95, "1 hrs 59 min"));
            Assert.Equal(new[] { "1 hrs 59 min", "1 hrs 40 min", "1 hrs 30 min" }, HoldUntil(slider, 200, "1 hrs 30 min"));
            Press(slider, "MouseUp", 200);
            Pump(700);
            // 1 hour 30 minutes.
            Assert.Equal(90, form.Hours * 60 + form.Minutes);
        }
    }
}
