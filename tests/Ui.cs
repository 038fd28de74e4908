using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using HushLib;
using Microsoft.Win32;

namespace Hush.Tests
{
    /// <summary>
    /// Each test starts from a phone with no settings, sound On, a cellular line at full power,
    /// nothing scheduled and no owner in the registry, and ends with every window closed.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected const string OwnerKey = @"ControlPanel\Owner";

        protected UiTest()
        {
            foreach (string file in new[] { "settings.txt", "sound.txt", "phone.txt", "schedule.txt" })
                File.Delete(file);
            Registry.CurrentUser.DeleteSubKeyTree(OwnerKey, false);
            SettingsManager.Instance.Clear();
            SettingsManager.Instance.PeriodHours = 0;
            SettingsManager.Instance.PeriodMins = 0;
            SettingsManager.Instance.LastOperation = 0;
        }

        public void Dispose()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Dispose();
        }

        /// <summary>
        /// Lets the windows' timers run until the condition holds, or for the whole time when there
        /// is none; returns whether it held.
        /// </summary>
        protected static bool Pump(int milliseconds, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until != null && until())
                    return true;
                System.Threading.Thread.Sleep(5);
            }
            return false;
        }

        protected static FormHush Start()
        {
            FormHush form = new FormHush();
            form.Show();
            Pump(100);
            return form;
        }

        /// <summary>
        /// The period as the Period page shows it, e.g. "1 hrs 30 min".
        /// </summary>
        protected static string Period(FormHush form)
        {
            PeriodEntry page = Find<PeriodEntry>(form, "periodEntry1");
            return Find<Label>(page, "lblHour").Text + " " + Find<Label>(page, "lblMin").Text;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises a control's event as Windows Forms does, e.g. Raise(label, "Click", EventArgs.Empty).
        /// </summary>
        protected static void Raise(Control control, string eventName, EventArgs e)
        {
            MethodInfo on = control.GetType().GetMethod("On" + eventName, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            on.Invoke(control, new object[] { e });
        }

        protected static void Click(Control control)
        {
            Raise(control, "Click", EventArgs.Empty);
        }

        protected static void Press(Control control, string eventName, int y)
        {
            Raise(control, eventName, new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
        }

        /// <summary>
        /// Runs the action and answers the message box that it shows; returns the box's caption, or
        /// null when none was shown.
        /// </summary>
        protected static string Answer(DialogResult answer, Action action)
        {
            string caption = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        caption = form.Text;
                        form.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return caption;
        }

        /// <summary>
        /// The program and the time that the coredll stand-in recorded, or null when none.
        /// </summary>
        protected static string[] Schedule()
        {
            return File.Exists("schedule.txt") ? File.ReadAllLines("schedule.txt") : null;
        }

        /// <summary>
        /// Settings as a new process finds them in settings.txt.
        /// </summary>
        protected static SettingsManager LoadSettings()
        {
            return (SettingsManager)Activator.CreateInstance(typeof(SettingsManager), true);
        }

        protected static void SetOwner(string name, string activationCode)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(OwnerKey);
            key.SetValue("Owner", Encoding.Unicode.GetBytes(name.PadRight(18, '\0')), RegistryValueKind.Binary);
            if (activationCode != null)
                key.SetValue("HushActCode", activationCode);
            key.Close();
        }

        protected static void RunHushEvent()
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HushEvent.exe"));
            info.UseShellExecute = false;
            info.WorkingDirectory = Environment.CurrentDirectory;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Xunit.Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
