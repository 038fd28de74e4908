/*
 * Reads and switches the ringer mode, schedules a program to start at a given time, and turns the
 * cellular radio fully on or down to minimum through TAPI, all through Windows CE native calls.
 * Callers pass and receive plain strings such as "On", "Vibrate", "Silent" and "Flight", which
 * switch statements map to native enum values. Each phone method opens its own TAPI session, finds
 * the cellular line through GetCellLine, and releases both in a finally block. SettingsManager is
 * a singleton that loads its fields from a text file beside the assembly on first use. Save writes
 * them back in the divider-separated layout that the loader reads through SplitString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using OpenNETCF.Tapi;

namespace HushLib
{
    /// <summary>
    /// Provides methods to detect and control the cell phone status and sound status.
    /// </summary>
    public class StaticUtils
    {
        #region API Methods
        /// <summary>
        /// Native scheduler call. The time goes by reference as a SystemTime, so that struct's
        /// field order and 16-bit widths have to match the native SYSTEMTIME layout.
        /// </summary>
        [DllImport("coredll", EntryPoint = "CeRunAppAtTime")]
        private static extern bool CeRunAppAtTime(string pwszAppName, ref SystemTime lpTime);

        /// <summary>
        /// Both sound calls pass SNDFILEINFO by reference. SetSoundStatus treats a 0 return as
        /// success, while GetSoundStatus does not look at the return value.
        /// </summary>
        [DllImport("aygshell.dll", EntryPoint = "SndSetSound", CharSet = CharSet.Unicode)]
        private static extern int SndSetSound(SND_EVENT seSoundEvent, ref SNDFILEINFO pSoundFileInfo, bool fSuppressUI);

        [DllImport("aygshell.dll", EntryPoint = "SndGetSound", CharSet = CharSet.Auto)]
        private static extern int SndGetSound(SND_EVENT seSoundEvent, ref SNDFILEINFO pSoundFileInfo);
        #endregion
        #region Structure Definitions
        /// <summary>
        /// Both the getter and the setter use SND_EVENT_ALL, so the chosen mode applies to every
        /// sound event at once.
        /// </summary>
        private enum SND_EVENT : int
        {
            SND_EVENT_ALL = 0,
            SND_EVENT_RINGTONELINE1 = 1,
            SND_EVENT_RINGTONELINE2 = 2,
            SND_EVENT_LAST = 2
        }

        /// <summary>
        /// The numeric values are fixed by the native API. GetSoundStatus maps only ON, VIBRATE and
        /// NONE, so a reported FILE value (1) ends in an exception.
        /// </summary>
        private enum SND_SOUNDTYPE : int
        {
            SND_SOUNDTYPE_ON = 0,		// SND_SOUNDTYPE_ON is considered 'sound' in DONTDISTURBMODE
            SND_SOUNDTYPE_FILE = 1,		// Not currently supported
            SND_SOUNDTYPE_VIBRATE = 2,
            SND_SOUNDTYPE_NONE = 3,		// SND_SOUNDTYPE_NONE is considered 'sound' in DONTDISTURBMODE
            SND_SOUNDTYPE_LAST = 3
        }

        /// <summary>
        /// Mirrors the native structure by value: two inline buffers of 260 characters each,
        /// followed by the sound type. Field order and SizeConst must stay as they are.
        /// </summary>
        private struct SNDFILEINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String szPathName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String szDisplayName;
            public SND_SOUNDTYPE sstType;
        }
        #endregion


        /// <summary>
        /// Returns the current sound status as a string.
        /// </summary>
        /// <returns>
        /// Valid return values are:
        ///    "Silent"
        ///    "On"
        ///    "Vibrate"
        /// </returns>
        public static string GetSoundStatus()
        {
            // A new struct starts with sstType 0, which is SND_SOUNDTYPE_ON; SndGetSound fills the
            // struct by reference.
            SNDFILEINFO sfi = new SNDFILEINFO();
            SndGetSound(SND_EVENT.SND_EVENT_ALL, ref sfi);

            switch (sfi.sstType)
            {
                case SND_SOUNDTYPE.SND_SOUNDTYPE_NONE:
                    return "Silent";
                case SND_SOUNDTYPE.SND_SOUNDTYPE_ON:
                    return "On";
                case SND_SOUNDTYPE.SND_SOUNDTYPE_VIBRATE:
                    return "Vibrate";
                default:
                    throw new Exception("Unknown sound status: " + sfi.sstType.ToString());
            }
        }

        /// <summary>
        /// Sets the current sound status based on the given string
        /// </summary>
        /// <param name="status">
        /// Valid status strings are:
        ///    "Silent"
        ///    "On"
        ///    "Vibrate"
        /// </param>
        public static bool SetSoundStatus(string status)
        {
            SNDFILEINFO sfi = new SNDFILEINFO();

            // Matching is exact and case-sensitive. For example, "silent" or " On" throws before
            // any native call is made.
            switch (status)
            {
                case "Silent":
                    sfi.sstType = SND_SOUNDTYPE.SND_SOUNDTYPE_NONE;
                    break;
                case "On":
                    sfi.sstType = SND_SOUNDTYPE.SND_SOUNDTYPE_ON;
                    break;
                case "Vibrate":
                    sfi.sstType = SND_SOUNDTYPE.SND_SOUNDTYPE_VIBRATE;
                    break;
                default:
                    throw new Exception("Unknown status: " + status);
            }
            // Only sstType is set, so both path strings stay null. The flag that suppresses UI is
            // true, and the method reports success only when the native call returns 0.
            return (0 == SndSetSound(SND_EVENT.SND_EVENT_ALL, ref sfi, true));
        }

        /// <summary>
        /// Invokes an executable at a certain DateTime
        /// </summary>
        /// <param name="applicationPath">The full path of the executable to run</param>
        /// <param name="time">The DateTime to run the executable</param>
        public static bool RunAppAtTime(string applicationPath, DateTime time )
        {
            SystemTime st;
            // DateTime.MinValue and DateTime.MaxValue act as sentinels. They are not converted; a
            // zero-filled SystemTime is passed to the native call instead.
            if (time != DateTime.MinValue && time != DateTime.MaxValue)
            {
                st = new SystemTime(time);
            }
            else
            {
                st = new SystemTime();
            }
            return CeRunAppAtTime(applicationPath, ref st);
        }

        /// <summary>
        /// Splits a string into substrings, using the given divider string
        /// </summary>
        /// <param name="divider">The dividing string (not character)</param>
        /// <returns>String array containing the substrings</returns>
        public static string[] SplitString(string inString, string divider)
        {
            // pos always points at the start of the next piece. Each pass copies up to the next
            // divider and then jumps past it. With divider "**", "a****b" gives {"a", "", "b"}
            // because adjacent dividers yield an empty piece, "**a" gives {"", "a"}, and an empty
            // input gives an empty array.
            int pos = 0;
            List<string> result = new List<string>();

            // The loop stops at the end, so input that ends with the divider adds no trailing
            // empty element. For example, "a**b**" with divider "**" gives {"a", "b"}.
            while (pos < inString.Length)
            {
                int nextPos = inString.IndexOf(divider, pos);
                if (nextPos == -1)
                    nextPos = inString.Length;
                result.Add(inString.Substring(pos, nextPos - pos));
                pos = nextPos + divider.Length;
            }

            return result.ToArray();
        }

        #region Structs
        /// <summary>
        /// Eight 16-bit fields in the order of the native SYSTEMTIME, passed by reference to
        /// CeRunAppAtTime. Reordering or widening them breaks the call.
        /// </summary>
        struct SystemTime
        {
            public short m_year;
            public short m_month;
            public short m_dayOfWeek;
            public short m_day;
            public short m_hour;
            public short m_minute;
            public short m_second;
            public short m_milliseconds;

            public SystemTime(DateTime value)
            {
                m_year = (short)value.Year;
                m_month = (short)value.Month;
                // The DayOfWeek cast gives 0 for Sunday through 6 for Saturday.
                m_dayOfWeek = (short)value.DayOfWeek;
                m_day = (short)value.Day;
                m_hour = (short)value.Hour;
                m_minute = (short)value.Minute;
                m_second = (short)value.Second;
                m_milliseconds = (short)value.Millisecond;
            }

            private DateTime ToDateTime()
            {
                return new DateTime(m_year, m_month, m_day, m_hour, m_minute, m_second, m_milliseconds, DateTimeKind.Local);
            }
        }
        #endregion

        #region Phone Status Methods

        /// <summary>
        /// Uses TAPI interface to query the cell phone status
        /// </summary>
        /// <returns>
        /// Valid return values are:
        ///  "On"
        ///  "Flight"
        ///  "Unknown"
        /// </returns>
        public static string GetPhoneStatus()
        {
            OpenNETCF.Tapi.Line line = null;
            OpenNETCF.Tapi.Tapi tapi = null;

            try
            {
                tapi = new Tapi();
                // Initialize must run before GetCellLine, which reads NumDevices and hLineApp from
                // this session.
                tapi.Initialize();
                line = GetCellLine(tapi);
                // If no cellular line is found, the result is "Unknown"; the finally block still
                // shuts TAPI down.
                if (line == null)
                    return "Unknown";

                int state;
                LINERADIOSUPPORT status;
                // Only state decides the result. LINEEQUIPSTATE_FULL reads as "On", and every
                // other state, not just the minimum one, reads as "Flight".
                CellTSP.lineGetEquipmentState(line.hLine, out state, out status);
                if ((LINEEQUIPSTATE)state == LINEEQUIPSTATE.LINEEQUIPSTATE_FULL)
                    return "On";
                else
                    return "Flight";
            }
            finally
            {
                // The line is disposed before TAPI is shut down, since the line was opened through
                // this session.
                if (line != null)
                    line.Dispose();
                if (tapi != null)
                    tapi.Shutdown();
            }
        }

        /// <summary>
        /// Uses TAPI interface to set the cell phone status
        /// </summary>
        /// <param name="status">The status to set</param>
        /// <remarks>
        /// Valid values for 'status' are:
        ///  "On"
        ///  "Flight"
        /// </remarks>
        public static void SetPhoneStatus(string status)
        {
            OpenNETCF.Tapi.Tapi tapi = null;
            OpenNETCF.Tapi.Line line = null;

            try
            {
                // Only the exact string "Flight" selects the minimum state. Any other value,
                // including "flight" or null, turns the radio fully on.
                LINEEQUIPSTATE desiredState = (status == "Flight") ? LINEEQUIPSTATE.LINEEQUIPSTATE_MINIMUM : LINEEQUIPSTATE.LINEEQUIPSTATE_FULL;

                tapi = new OpenNETCF.Tapi.Tapi();
                tapi.Initialize();
                line = GetCellLine(tapi);

                // Without a cellular line nothing changes and no error is raised, so the caller
                // sees the same outcome as a successful change.
                if (line == null)
                {
                    return;
                }

                CellTSP.lineSetEquipmentState(line.hLine, (int)desiredState);
                // Only the switch back to the full state is followed by lineRegister on the same
                // line; going to flight mode skips it.
                if (desiredState == LINEEQUIPSTATE.LINEEQUIPSTATE_FULL)
                    CellTSP.lineRegister(line.hLine, 1, "", 0);
            }
            finally
            {
                if (line != null)
                    line.Dispose();
                if (tapi != null)
                    tapi.Shutdown();
            }
        }

        /// <summary>
        /// Walks the TAPI devices from index 0 and opens the first one whose LineName is exactly
        /// "Cellular Line", for interactive voice with owner privilege. An exception while probing
        /// a device is swallowed and the next device is tried, so null means no device matched or
        /// every probe failed. The caller owns the returned line and must dispose it.
        /// </summary>
        private static OpenNETCF.Tapi.Line GetCellLine(OpenNETCF.Tapi.Tapi tapi)
        {
            for (int i = 0; i < tapi.NumDevices; i++)
            {
                try
                {
                    // A 1024-byte buffer is handed to lineGetDevCaps. Store runs before the native
                    // call and Load after it, so LineName comes from what the call wrote into
                    // Data.
                    OpenNETCF.Tapi.LINEDEVCAPS devCaps = new LINEDEVCAPS(1024);
                    devCaps.Store();

                    int api = tapi.NegotiateVersion(i);
                    NativeTapi.lineGetDevCaps(tapi.hLineApp, i, api, 0, devCaps.Data);
                    devCaps.Load();
                    if (devCaps.LineName == "Cellular Line")
                        return tapi.CreateLine(i, LINEMEDIAMODE.LINEMEDIAMODE_INTERACTIVEVOICE, LINECALLPRIVILEGE.LINECALLPRIVILEGE_OWNER);
                }
                catch { }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Holds the timed-silence settings for the whole process. The single instance is built by the
    /// static constructor, which reads the file once. Properties are plain read-write fields whose
    /// changes reach the file only when Save is called.
    /// </summary>
    public class SettingsManager
    {
        /// <summary>
        /// Separates the seven saved fields. If a status string contained this same sequence, every
        /// later field would shift on reload.
        /// </summary>
        private const string divider = "\r\n**\r\n";
        /// <summary>
        /// The time is written and parsed with the invariant culture, so the stored text does not
        /// depend on the device's regional settings.
        /// </summary>
        private const string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Starts as a bare file name. The constructor replaces it with a path in the directory of
        /// the assembly's first module.
        /// </summary>
        private string settingsFile = "settings.txt";
        private static SettingsManager instance;
        private string toStatus;
        private string fromStatus;
        private DateTime operationTime;
        private int periodHours;
        private int periodMins;
        private int lastOperation;

        private SettingsManager()
        {
            settingsFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName), settingsFile);
            // Because this runs only for the single instance, the file is read once when the type
            // is first used, and later edits to the file are not picked up.
            LoadSettingsFromFile();
        }

        /// <summary>
        /// Runs once before Instance is first read. An exception from opening or reading the file
        /// would surface as a TypeInitializationException.
        /// </summary>
        static SettingsManager()
        {
            instance = new SettingsManager();
        }

        public static SettingsManager Instance
        {
            get
            {
                return instance;
            }
        }

        public string ToStatus
        {
            get
            {
                return toStatus;
            }
            set
            {
                toStatus = value;
            }
        }

        public string FromStatus
        {
            get
            {
                return fromStatus;
            }
            set
            {
                fromStatus = value;
            }
        }

        public DateTime OperationTime
        {
            get
            {
                return operationTime;
            }
            set
            {
                operationTime = value;
            }
        }

        public int PeriodHours
        {
            get
            {
                return periodHours;
            }
            set
            {
                periodHours = value;
            }
        }

        public int PeriodMins
        {
            get
            {
                return periodMins;
            }
            set
            {
                periodMins = value;
            }
        }

        public int LastOperation
        {
            get
            {
                return lastOperation;
            }
            set
            {
                lastOperation = value;
            }
        }

        private void LoadSettingsFromFile()
        {
            // A missing file leaves the defaults: null statuses, DateTime.MinValue and zeros.
            if (!File.Exists(settingsFile))
                return;

            FileStream fs = null;
            StreamReader sr = null;
            
            string fileString = null;
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another handle has it
                // open for writing.
                fs = new FileStream(settingsFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                fileString = sr.ReadToEnd();
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                if (sr != null)
                    sr.Close();
            }
			
			// Piece 0 is the display text and is skipped. Fields are assigned in order, so if a
			// later parse fails, earlier fields keep the loaded values, later ones keep their
			// previous values, and the exception is dropped. Indices 4 and 5 hold minutes then
			// hours, the order in which Save writes them.
			if (fileString != null)
			{
				try
				{
		            string[] settings = StaticUtils.SplitString(fileString, divider);
		            operationTime = DateTime.ParseExact(settings[1], dateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
		            fromStatus = settings[2];
		            toStatus = settings[3];
		            periodMins = int.Parse(settings[4]);
		            periodHours = int.Parse(settings[5]);
		            lastOperation = int.Parse(settings[6]);
				}
				catch {}
			}
        }

        /// <summary>
        /// Truncates and rewrites the whole file. It returns false on any exception, and the
        /// finally block still closes the writer and the stream.
        /// </summary>
        public bool Save()
        {
            FileStream fs = null;
            StreamWriter sw = null;
            string content;

            try
            {
				fs = new FileStream(settingsFile, FileMode.Create, FileAccess.Write, FileShare.Read);
				sw = new StreamWriter(fs);

                string operationTimeString;

                // A cleared time of DateTime.MinValue gets a prompt line. Otherwise the line names
                // ToStatus and the time in 12-hour form: ToStatus "On" at 15:30 gives "Returning
                // to On mode at 03:30 PM", with the AM/PM text following the current culture.
                if (operationTime == DateTime.MinValue)
                {
                    operationTimeString = "Tap here to start timed silence";
                }
                else
                {
                    operationTimeString = string.Format("Returning to {0} mode at {1:hh:mm tt}", ToStatus, operationTime);
                }
                // Each field is followed by the divider, including the last. SplitString drops the
                // trailing empty piece, so reading gives seven pieces, indices 0 to 6. A cleared
                // time is stored as "0001-01-01 00:00:00", which parses back to DateTime.MinValue.
                content = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}", divider, operationTimeString, operationTime.ToString(dateTimeFormat, System.Globalization.CultureInfo.InvariantCulture), fromStatus, toStatus, periodMins, periodHours, lastOperation);

				sw.Write(content);
			}
			catch 
			{
				return false;
			}
            finally
            {
                if (sw != null)
					sw.Close();
                if (fs != null)
					fs.Close();
            }
			return true;
        }

        /// <summary>
        /// Resets only the time and both statuses, not the period or LastOperation, and writes
        /// nothing; Save must follow for the file to change.
        /// </summary>
        public void Clear()
        {
            this.OperationTime = DateTime.MinValue;
            this.FromStatus = "";
            this.ToStatus = "";
        }
    }

}
