/*
 * Builds and checks registration and activation codes tied to the owner name in the
 * ControlPanel\Owner registry key. GRC hashes the name with ComputeHash and formats the result
 * through FormatCode. VAC parses both codes with ParseCode, which throws on a bad format, product
 * byte or checksum, and then VerifyCodes compares the two values. SAC and LAC store and read back
 * the activation code.
 */
using System;

namespace HushLib
{
    /// <summary>
    /// This class provides methods to calculate and check the activation code
    /// </summary>
    public class Hushx
    {
		private const int reservedValue = 35;
		/// <summary>
		/// Each code starts with its product byte in hex: 152 gives "98" for activation codes and
		/// 56 gives "38" for registration codes, which lets ParseCode tell the two kinds apart.
		/// </summary>
		private const byte activationProductCode = 152;
		private const int hashSeed = 1761501825;
		private const string activationValueName = "HushActCode";
		protected const string h34 = "MobileHush";
		private byte registrationProductCode = 56;
		private string ownerValueName = "Owner";
		private string ownerKeyPath = @"ControlPanel\Owner";

        public string GRC()
        {
            return GRC(gUI());
        }

        public string GRC(string oi)
        {
            return FormatCode(this.registrationProductCode, this.ComputeHash(oi, hashSeed));
        }
        /// <summary>
        /// Only checks that ccc is well formed for the chosen kind, throwing if it is not; the
        /// parsed value is discarded.
        /// </summary>
        public void CCF(bool iRC, string ccc)
        {
            if (iRC)
            {
                this.ParseCode(registrationProductCode, ccc);
            }
            else
            {
				this.ParseCode(activationProductCode, ccc);
            }
        }

        /// <summary>
        /// A malformed or wrong-kind code throws from ParseCode instead of yielding false.
        /// </summary>
        public bool VAC(string rCode, string aCode)
        {
            uint uiRC = this.ParseCode(registrationProductCode, rCode);
            uint iiRC = this.ParseCode(activationProductCode, aCode);
            return VerifyCodes(uiRC, iiRC);
        }
		
		/// <summary>
		/// After 65536 more multiplications, res is activationValue to the power 65537 modulo
		/// modulus. Each factor is below 2^32, so every product fits in a ulong.
		/// </summary>
		private bool VerifyCodes(uint registrationValue, uint activationValue)
		{
			ulong modulus = 3437111893;
			ulong exponent = 65537;
			
			ulong res = activationValue;
			for (ulong i = 1; i < exponent; i++)
				res = (res * activationValue) % modulus;
			
			if (registrationValue == (uint)res)
				return true;
				
			return false;
		}

        /// <summary>
        /// Each character adds terms built from bits 4–11 and 12–19 of the current hash, and the
        /// hash then keeps only its low 31 bits. Empty text returns the seed unchanged.
        /// </summary>
        private uint ComputeHash(string text, ulong seed)
        {
            ulong hash = seed;

            char[] chars = text.ToCharArray();
            int len = text.Length;
            
            for (int i = 0; i < len; i++)
            {
                ulong c = chars[i];
                hash += (((hash & 0x00000ff0) >> 4) * c * c * c * c) +
                        (((hash & 0x000ff000) >> 12) * c * c * (c - 1)) + c;
                hash &= 0x7FFFFFFF;
            }

            return (uint)hash;
        }

        private string FormatActivationCode(uint value)
        {
            return FormatCode(activationProductCode, value);
        }

        /// <summary>
        /// The checksum is the product byte plus the four value bytes, modulo 256. Example: product
        /// 56 and value 42 give part2 "0000002a" and checksum 56+42 = 98 (0x62), so the output is
        /// "3800-0000-2a62". The x2 specifiers have no effect on the string pieces.
        /// </summary>
        private string FormatCode(byte productCode, uint value)
        {
            string part2 = value.ToString("x8");
            int checksum = productCode;
            for (int i = 0; i < part2.Length; i += 2)
            {
                checksum = (checksum + Convert.ToByte(part2.Substring(i, 2), 16)) & 0xff;
            }

            string partOut = String.Format("{5:x2}{0:x2}-{1:x2}{2:x2}-{3:x2}{4:x2}", 
                                    part2.Substring(0, 2),
                                    part2.Substring(2, 2),
                                    part2.Substring(4, 2),
                                    part2.Substring(6, 2),
                                    (byte)checksum,
                                    productCode);

            return partOut;
        }

        /// <summary>
        /// Keeps only hex digits and then requires exactly twelve. Digits 0–1 must equal
        /// productCode and digits 2–9 become the value. Formatting that value again must reproduce
        /// the input, ignoring case, which checks the checksum; for example, "3800-0000-2A62"
        /// yields 42.
        /// </summary>
        private uint ParseCode(byte productCode, string code)
        {
            int length = code.Length;
            string hexDigits = @"0123456789abcdefABCDEF";
            string digits = "";
            char[] chars = code.ToCharArray();

            for(int i = 0; i < length; i++)
            {
                if (hexDigits.IndexOf(chars[i]) >= 0)
                    digits += chars[i];
            }

            length = digits.Length;
            if (length != 12)
            {
                throw new Exception("The format of the activation code is invalid.");
            }

            uint product = Convert.ToUInt32(digits.ToUpper().Substring(0, 2), 16);
            if (product != productCode)
            {
                throw new Exception("This activation code does not match this product");
            }

            uint value = Convert.ToUInt32(digits.ToUpper().Substring(2, digits.Length - 4), 16);
            string formatted = FormatCode(productCode, value);
            
            if (formatted.Replace("-", "").ToUpper() != digits.ToUpper())
            {
                throw new Exception("This activation code is invalid.");
            }
            return value;
        }


        public void SAC(string aCode)
        {
			Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ownerKeyPath, true).SetValue(activationValueName, aCode);
        }
        public string gUI()
        {
            // Decodes the first 36 bytes of the Owner value as UTF-16, giving at most 18
            // characters, and cuts the result at the first NUL.
            byte[] output = (byte[])Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ownerKeyPath, false).GetValue(ownerValueName, h34);
		
            string outString = System.Text.Encoding.Unicode.GetString(output, 0, 18 * 2);
            if (outString.IndexOf('\0') >= 0)
            {
                outString = outString.Substring(0, outString.IndexOf('\0'));
            }
            return outString;
        }

        public string LAC(string aCode)
        {
            return (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ownerKeyPath, false).GetValue(activationValueName, "");
        }
    }
}
