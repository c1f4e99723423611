using System;
using System.Collections.Generic;
using System.Text;
using ByteConverter = GameEvent.ByteConverter;

namespace UnifiedNetwork
{
	/// <summary>
	/// A fixed-size byte buffer with separate read and write positions. Numbers are little-endian
	/// (GameEvent.ByteConverter), floats their raw IEEE-754 bits, bools one byte. Strings are UTF-8
	/// after their byte length: a u16 for PutString(s, true), an i32 for PutString(s, false); null is
	/// written as length 0. Reading past what was written throws.
	/// </summary>
	public class ByteBuf
	{
		/// <summary>
		/// Room for the largest message and for every cached data bundle.
		/// </summary>
		public const int DEFAULT_SIZE = 65536;

		public byte[] Data { get; private set; }

		public int writePos { get; private set; }

		public int readPos { get; private set; }

		public int Size
		{
			get { return Data.Length; }
		}

		public ByteBuf() : this(DEFAULT_SIZE)
		{
		}

		public ByteBuf(int size)
		{
			Data = new byte[size];
		}

		public void Reset()
		{
			writePos = 0;
			readPos = 0;
		}

		public void OffsetWrite(int count)
		{
			writePos += count;
		}

		public void OffsetRead(int count)
		{
			readPos += count;
		}

		#region Put
		public void PutByte(byte value)
		{
			Data[writePos] = value;
			writePos++;
		}

		public void PutSbyte(sbyte value)
		{
			PutByte((byte)value);
		}

		public void PutBool(bool value)
		{
			PutByte(value ? (byte)1 : (byte)0);
		}

		public void PutShort(short value)
		{
			PutByteArray(ByteConverter.GetBytes(value));
		}

		public void PutUshort(ushort value)
		{
			PutShort((short)value);
		}

		public void PutInt(int value)
		{
			PutByteArray(ByteConverter.GetBytes(value));
		}

		public void PutUint(uint value)
		{
			PutInt((int)value);
		}

		public void PutLong(long value)
		{
			PutInt((int)value);
			PutInt((int)(value >> 32));
		}

		public void PutUlong(ulong value)
		{
			PutLong((long)value);
		}

		public void PutFloat(float value)
		{
			PutInt(BitConverter.SingleToInt32Bits(value));
		}

		/// <summary>
		/// The raw bytes, with no length before them.
		/// </summary>
		public void PutByteArray(byte[] value)
		{
			Buffer.BlockCopy(value, 0, Data, writePos, value.Length);
			writePos += value.Length;
		}

		public void PutString(string value, bool shortLength)
		{
			byte[] bytes = value == null ? new byte[0] : ByteConverter.GetBytes(value);
			if (shortLength)
			{
				if (bytes.Length > ushort.MaxValue)
				{
					throw new ArgumentException("String too long for a u16 length: " + bytes.Length);
				}
				PutUshort((ushort)bytes.Length);
			}
			else
			{
				PutInt(bytes.Length);
			}
			PutByteArray(bytes);
		}

		/// <summary>
		/// Writes a loose parameter of Connector.Send(opCode, params object[]) by its type; a string
		/// has a u16 length, an Outbound writes its fields.
		/// </summary>
		public void PutObject(object value)
		{
			if (value is byte) PutByte((byte)value);
			else if (value is sbyte) PutSbyte((sbyte)value);
			else if (value is bool) PutBool((bool)value);
			else if (value is short) PutShort((short)value);
			else if (value is ushort) PutUshort((ushort)value);
			else if (value is int) PutInt((int)value);
			else if (value is uint) PutUint((uint)value);
			else if (value is long) PutLong((long)value);
			else if (value is ulong) PutUlong((ulong)value);
			else if (value is float) PutFloat((float)value);
			else if (value is string) PutString((string)value, true);
			else if (value is Outbound) ((Outbound)value).Serialize(this);
			else throw new ArgumentException("ByteBuf cannot write " + (value == null ? "null" : value.GetType().Name));
		}
		#endregion

		#region Get
		private int Take(int count)
		{
			if (count < 0 || readPos + count > writePos)
			{
				throw new IndexOutOfRangeException(string.Format("Reading {0} bytes at {1}, only {2} written", count, readPos, writePos));
			}
			int start = readPos;
			readPos += count;
			return start;
		}

		public byte GetByte()
		{
			return Data[Take(1)];
		}

		public sbyte GetSbyte()
		{
			return (sbyte)GetByte();
		}

		public bool GetBool()
		{
			return GetByte() != 0;
		}

		public short GetShort()
		{
			return ByteConverter.ToInt16(Data, Take(2));
		}

		public ushort GetUshort()
		{
			return (ushort)GetShort();
		}

		public int GetInt()
		{
			return ByteConverter.ToInt32(Data, Take(4));
		}

		public uint GetUint()
		{
			return (uint)GetInt();
		}

		public long GetLong()
		{
			return ByteConverter.ToInt64(Data, Take(8));
		}

		public ulong GetUlong()
		{
			return (ulong)GetLong();
		}

		public float GetFloat()
		{
			return BitConverter.Int32BitsToSingle(GetInt());
		}

		public string GetString(bool shortLength)
		{
			int length = shortLength ? GetUshort() : GetInt();
			return ByteConverter.ToString(Data, Take(length), length);
		}

		/// <summary>
		/// A u16 count, then that many strings with u16 lengths.
		/// </summary>
		public List<string> GetStringList()
		{
			int count = GetUshort();
			List<string> list = new List<string>(count);
			for (int i = 0; i < count; i++)
			{
				list.Add(GetString(true));
			}
			return list;
		}
		#endregion
	}
}
