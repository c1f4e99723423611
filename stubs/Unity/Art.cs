// Stand-in for the Unity engine (UnityEngine...): art and asset placeholders (sprites, textures, clips, materials, bundles). Not the engine; no drawing or sound.
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3, RGBA32 = 4
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	// Holds its size only; the pixels are not kept. EncodeToPNG and LoadImage carry the size in a PNG header.
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }

		public byte[] EncodeToPNG()
		{
			byte[] png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 0 };
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
			return png;
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 0x50 || data[12] != 0x49 || data[13] != 0x48)
			{
				width = 8;
				height = 8;
				return false;
			}
			width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
		}
	}

	public class AudioClip : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Material() { }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; name = source.name; }
	}

	// A downloaded bundle whose contents are not read: it names itself after its address and holds no assets.
	public class AssetBundle : Object
	{
		public string[] GetAllAssetNames() { return new string[0]; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class ScriptableObject : Object
	{
	}
}
