// Stand-in for the OpenNETCF.Tapi library of a Windows Mobile phone, with only the members that
// HushLib calls. The stand-in phone has one line, named "Cellular Line" unless the first line of
// phone.txt in the working folder names it otherwise; the line's equipment state is kept on the
// second line of that file, so that Hush and HushEvent, separate processes, see the same radio.
using System;
using System.IO;
using System.Text;

namespace OpenNETCF.Tapi
{
    public enum LINEEQUIPSTATE { LINEEQUIPSTATE_MINIMUM = 1, LINEEQUIPSTATE_FULL = 5 }
    public enum LINERADIOSUPPORT { LINERADIOSUPPORT_OFF = 1, LINERADIOSUPPORT_ON = 2 }
    public enum LINEMEDIAMODE { LINEMEDIAMODE_INTERACTIVEVOICE = 4 }
    public enum LINECALLPRIVILEGE { LINECALLPRIVILEGE_OWNER = 4 }

    internal static class Phone
    {
        private const string stateFile = "phone.txt";

        /// <summary>
        /// The line name and the equipment state; with no file, a cellular line at full power.
        /// </summary>
        public static string[] Read()
        {
            string[] lines = File.Exists(stateFile) ? File.ReadAllLines(stateFile) : new string[0];
            return new string[] { lines.Length > 0 ? lines[0] : "Cellular Line",
                lines.Length > 1 ? lines[1] : ((int)LINEEQUIPSTATE.LINEEQUIPSTATE_FULL).ToString() };
        }

        public static void WriteState(int state)
        {
            File.WriteAllLines(stateFile, new string[] { Read()[0], state.ToString() });
        }
    }

    public class Tapi
    {
        private IntPtr lineApp = IntPtr.Zero;

        public IntPtr hLineApp { get { return lineApp; } }

        public int NumDevices { get { return lineApp == IntPtr.Zero ? 0 : 1; } }

        public void Initialize() { lineApp = new IntPtr(1); }

        public void Shutdown() { lineApp = IntPtr.Zero; }

        public int NegotiateVersion(int deviceId) { return 0x00020000; }

        public Line CreateLine(int deviceId, LINEMEDIAMODE mediaMode, LINECALLPRIVILEGE privilege)
        {
            return new Line(new IntPtr(deviceId + 1));
        }
    }

    public class Line : IDisposable
    {
        private IntPtr line;

        internal Line(IntPtr line) { this.line = line; }

        public IntPtr hLine { get { return line; } }

        public void Dispose() { line = IntPtr.Zero; }
    }

    /// <summary>
    /// Data holds the buffer's size in its first four bytes (Store), then lineGetDevCaps puts the
    /// line name's length in bytes and the name in UTF-16, which Load reads back.
    /// </summary>
    public class LINEDEVCAPS
    {
        private byte[] data;
        private string lineName;

        public LINEDEVCAPS(int size) { data = new byte[size]; }

        public byte[] Data { get { return data; } }

        public string LineName { get { return lineName; } }

        public void Store() { BitConverter.GetBytes(data.Length).CopyTo(data, 0); }

        public void Load() { lineName = Encoding.Unicode.GetString(data, 8, BitConverter.ToInt32(data, 4)); }
    }

    public static class NativeTapi
    {
        private const int LINEERR_STRUCTURETOOSMALL = unchecked((int)0x8000004D);

        public static int lineGetDevCaps(IntPtr hLineApp, int deviceId, int apiVersion, int extVersion, byte[] lineDevCaps)
        {
            byte[] name = Encoding.Unicode.GetBytes(Phone.Read()[0]);
            if (8 + name.Length > BitConverter.ToInt32(lineDevCaps, 0))
                return LINEERR_STRUCTURETOOSMALL;
            BitConverter.GetBytes(name.Length).CopyTo(lineDevCaps, 4);
            name.CopyTo(lineDevCaps, 8);
            return 0;
        }
    }

    public static class CellTSP
    {
        public static int lineGetEquipmentState(IntPtr hLine, out int equipState, out LINERADIOSUPPORT radioSupport)
        {
            equipState = int.Parse(Phone.Read()[1]);
            radioSupport = LINERADIOSUPPORT.LINERADIOSUPPORT_ON;
            return 0;
        }

        public static int lineSetEquipmentState(IntPtr hLine, int equipState)
        {
            Phone.WriteState(equipState);
            return 0;
        }

        /// <summary>
        /// The stand-in phone has no network to register with.
        /// </summary>
        public static int lineRegister(IntPtr hLine, int registerMode, string operatorName, int operatorFormat)
        {
            return 0;
        }
    }
}
