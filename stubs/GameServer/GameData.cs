// Stand-in for the game's server: the game data of data/*.json (embedded in the assembly), read once.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public static class GameData
	{
		/// <summary>
		/// The data bundles in the order GetDataOutbound sends their cached versions: hero, enemy,
		/// shop, level, item, spin, achievement, daily gift, free chest, win chest, campaign. Each
		/// file holds the reply's opcode, its version and its data fields.
		/// </summary>
		public static readonly string[] Bundles = { "heroes", "enemies", "shop", "levels", "items", "spin",
			"achievements", "dailygift", "freechest", "winchest", "campaign" };

		private static readonly Dictionary<string, JsonElement> files = new Dictionary<string, JsonElement>();

		public static JsonElement File(string name)
		{
			JsonElement root;
			if (!files.TryGetValue(name, out root))
			{
				using (Stream stream = typeof(GameData).Assembly.GetManifestResourceStream("data/" + name + ".json"))
				{
					if (stream == null)
					{
						throw new FileNotFoundException("no data file data/" + name + ".json");
					}
					using (JsonDocument document = JsonDocument.Parse(stream))
					{
						root = document.RootElement.Clone();
					}
				}
				files[name] = root;
			}
			return root;
		}

		/// <summary>
		/// A data file whose links name "{web}", the web service beside the server, pointed at its address.
		/// </summary>
		public static JsonElement File(string name, string web)
		{
			using (JsonDocument document = JsonDocument.Parse(File(name).GetRawText().Replace("{web}", web)))
			{
				return document.RootElement.Clone();
			}
		}

		/// <summary>
		/// The bytes of a set of "name:type" fields (see Layout).
		/// </summary>
		public static byte[] Bytes(JsonElement fields)
		{
			Writer writer = new Writer();
			Layout.Write(fields, writer);
			return writer.ToArray();
		}
	}
}
