// Stand-in for the game's server: writes a data file's fields as bytes, in the order and widths the client's parsers read them.
using System;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// A data file lists its fields in the client's read order, each key "name:type". Types: u8, i8,
	/// bool, i16, u16, i32, i64, f32, str (u16 length), lstr (i32 length), days (epoch ms of now plus
	/// that many days, i64), obj (a nested object of such fields). "type[]" is an array with no count
	/// (the parser knows its length); "type[u8]" is an array after a u8 count. A key without a type
	/// holding an object is written in place; a key without a type starting with "_" is a note. An
	/// array inside an array is written in place (a map's rows).
	/// </summary>
	public static class Layout
	{
		public static void Write(JsonElement fields, Writer writer)
		{
			foreach (JsonProperty field in fields.EnumerateObject())
			{
				int colon = field.Name.LastIndexOf(':');
				if (colon < 0 && field.Name.StartsWith("_"))
				{
					continue;
				}
				if (colon < 0)
				{
					Write(field.Value, writer);
					continue;
				}
				string type = field.Name.Substring(colon + 1);
				if (type.EndsWith("[u8]"))
				{
					writer.PutByte(checked((byte)field.Value.GetArrayLength()));
					WriteAll(type.Substring(0, type.Length - 4), field.Value, writer);
				}
				else if (type.EndsWith("[]"))
				{
					WriteAll(type.Substring(0, type.Length - 2), field.Value, writer);
				}
				else
				{
					WriteOne(type, field.Value, writer);
				}
			}
		}

		private static void WriteAll(string type, JsonElement values, Writer writer)
		{
			foreach (JsonElement value in values.EnumerateArray())
			{
				if (value.ValueKind == JsonValueKind.Array)
				{
					WriteAll(type, value, writer);
				}
				else
				{
					WriteOne(type, value, writer);
				}
			}
		}

		private static void WriteOne(string type, JsonElement value, Writer writer)
		{
			switch (type)
			{
				case "u8":
					writer.PutByte(checked((byte)value.GetInt32()));
					break;
				case "i8":
					writer.PutByte(unchecked((byte)checked((sbyte)value.GetInt32())));
					break;
				case "bool":
					writer.PutBool(value.GetBoolean());
					break;
				case "i16":
					writer.PutShort(checked((short)value.GetInt32()));
					break;
				case "u16":
					writer.PutUshort(checked((ushort)value.GetInt32()));
					break;
				case "i32":
					writer.PutInt(value.GetInt32());
					break;
				case "i64":
					writer.PutLong(value.GetInt64());
					break;
				case "f32":
					writer.PutFloat(value.GetSingle());
					break;
				case "str":
					writer.PutString(value.GetString(), true);
					break;
				case "lstr":
					writer.PutString(value.GetString(), false);
					break;
				case "days":
					writer.PutLong(DateTimeOffset.UtcNow.AddDays(value.GetDouble()).ToUnixTimeMilliseconds());
					break;
				case "obj":
					Write(value, writer);
					break;
				default:
					throw new FormatException("unknown field type " + type);
			}
		}
	}
}
