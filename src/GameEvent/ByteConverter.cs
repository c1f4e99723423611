/*
 * Converts shorts, ints and longs to and from little-endian byte arrays, and strings to and from
 * UTF-8 bytes, whatever the host's byte order. On a little-endian host each call goes straight to
 * BitConverter. On a big-endian host the bytes are reversed with ReverseOrder, which swaps pairs
 * from both ends, so encoded integers put the low byte first in either case.
 */
using System;

namespace GameEvent
{
    public static class ByteConverter
    {
        public static byte[] GetBytes(short value)
        {
            byte[] data = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian) return data;
            // ReverseOrder reverses in place and returns the same array, which is harmless here
            // because BitConverter.GetBytes hands back a fresh array.
            return ReverseOrder(data);
        }

        public static byte[] GetBytes(int value)
        {
            byte[] data = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian) return data;
            return ReverseOrder(data);
        }

        public static byte[] GetBytes(string value)
        {
            return System.Text.Encoding.UTF8.GetBytes(value);
        }

        public static byte[] ToByteArray(int value)
        {
            return GetBytes(value);
        }

        /// <summary>
        /// Reads only the first two bytes, from offset 0.
        /// </summary>
        public static short ToShort(byte[] value)
        {
            return ToInt16(value, 0);
        }

        public static int ToInt32(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt32(value, startIndex);
            // The four bytes are copied out before reversing so the caller's buffer is not
            // altered; bytes 01 00 00 00 at startIndex decode to 1 on either host.
            byte[] dt = new byte[4];
            Buffer.BlockCopy(value, startIndex, dt, 0, 4);
            return BitConverter.ToInt32(ReverseOrder(dt), 0);
        }

        public static long ToInt64(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt64(value, startIndex);
            byte[] dt = new byte[8];
            Buffer.BlockCopy(value, startIndex, dt, 0, 8);
            return BitConverter.ToInt64(ReverseOrder(dt), 0);
        }

        public static short ToInt16(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt16(value, startIndex);
            byte[] dt = new byte[2];
            Buffer.BlockCopy(value, startIndex, dt, 0, 2);
            return BitConverter.ToInt16(ReverseOrder(dt), 0);
        }

        public static string ToString(byte[] value, int startIndex, int length)
        {
            return System.Text.Encoding.UTF8.GetString(value, startIndex, length);
        }

        /// <summary>
        /// Mutates the passed array and returns it; for length 0 or 1 the loop body never runs.
        /// </summary>
        public static byte[] ReverseOrder(byte[] dt)
        {
            for (int i = 0, j = dt.Length - 1; i < j; i++, j--)
            {
                Swap(dt, i, j);
            }
            return dt;
        }

        private static void Swap(byte[] dt, int i, int j)
        {
            byte temp = dt[i];
            dt[i] = dt[j];
            dt[j] = temp;
        }
    }
}
