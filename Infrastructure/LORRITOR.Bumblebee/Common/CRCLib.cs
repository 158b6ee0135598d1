using System.Text;

namespace LORRITOR.Bumblebee.Common
{
    /// <summary>
    /// Checksum of the panel command text.
    /// </summary>
    public static class CRCLib
    {
        /// <summary>
        /// CRC-16/ARC (poly 0x8005 reflected as 0xA001, init 0x0000, no final xor) over the ASCII bytes, as 4 upper-case hex digits.
        /// </summary>
        public static string BuildCRC(string text)
        {
            ushort crc = 0;
            foreach (var b in Encoding.ASCII.GetBytes(text))
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc.ToString("X4");
        }
    }
}
