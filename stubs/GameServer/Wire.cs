// Stand-in for the game's server: the client's wire format (little-endian; strings UTF-8 after a u16 or an i32 byte length).
using System;
using System.IO;
using System.Text;

namespace GameServer
{
	public static class Wire
	{
		/// <summary>
		/// [length u16][op][payload], the length counting the opcode and the payload.
		/// </summary>
		public static byte[] Frame(byte op, byte[] payload)
		{
			int length = 1 + payload.Length;
			byte[] frame = new byte[2 + length];
			frame[0] = (byte)length;
			frame[1] = (byte)(length >> 8);
			frame[2] = op;
			Buffer.BlockCopy(payload, 0, frame, 3, payload.Length);
			return frame;
		}
	}

	/// <summary>
	/// Reads a request body in order; reading past its end throws.
	/// </summary>
	public class Reader
	{
		private readonly byte[] data;

		private int position;

		public Reader(byte[] data, int start)
		{
			this.data = data;
			position = start;
		}

		public int Remaining
		{
			get { return data.Length - position; }
		}

		private int Take(int count)
		{
			if (count < 0 || position + count > data.Length)
			{
				throw new EndOfStreamException("request too short");
			}
			int start = position;
			position += count;
			return start;
		}

		public byte GetByte()
		{
			return data[Take(1)];
		}

		public bool GetBool()
		{
			return GetByte() != 0;
		}

		public short GetShort()
		{
			return BitConverter.ToInt16(data, Take(2));
		}

		public ushort GetUshort()
		{
			return BitConverter.ToUInt16(data, Take(2));
		}

		public int GetInt()
		{
			return BitConverter.ToInt32(data, Take(4));
		}

		public long GetLong()
		{
			return BitConverter.ToInt64(data, Take(8));
		}

		public float GetFloat()
		{
			return BitConverter.ToSingle(data, Take(4));
		}

		/// <summary>
		/// shortLength true: u16 byte length; false: i32.
		/// </summary>
		public string GetString(bool shortLength)
		{
			int length = shortLength ? GetUshort() : GetInt();
			return Encoding.UTF8.GetString(data, Take(length), length);
		}
	}

	/// <summary>
	/// Builds a reply payload; each Put returns the writer so calls can be chained.
	/// </summary>
	public class Writer
	{
		private readonly MemoryStream stream = new MemoryStream();

		public Writer PutBytes(byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			return this;
		}

		public Writer PutByte(byte value)
		{
			stream.WriteByte(value);
			return this;
		}

		public Writer PutBool(bool value)
		{
			return PutByte(value ? (byte)1 : (byte)0);
		}

		public Writer PutShort(short value)
		{
			return PutBytes(BitConverter.GetBytes(value));
		}

		public Writer PutUshort(ushort value)
		{
			return PutBytes(BitConverter.GetBytes(value));
		}

		public Writer PutInt(int value)
		{
			return PutBytes(BitConverter.GetBytes(value));
		}

		public Writer PutLong(long value)
		{
			return PutBytes(BitConverter.GetBytes(value));
		}

		public Writer PutFloat(float value)
		{
			return PutBytes(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// shortLength true: u16 byte length; false: i32. Null is written as length 0.
		/// </summary>
		public Writer PutString(string value, bool shortLength)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			if (shortLength)
			{
				PutUshort((ushort)bytes.Length);
			}
			else
			{
				PutInt(bytes.Length);
			}
			return PutBytes(bytes);
		}

		public byte[] ToArray()
		{
			return stream.ToArray();
		}
	}
}
