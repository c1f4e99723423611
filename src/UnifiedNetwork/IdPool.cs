using System.Collections.Generic;

namespace UnifiedNetwork
{
	/// <summary>
	/// Hands out the ids 0 to size - 1, lowest first; an id is free again once it is put back.
	/// </summary>
	public class IdPool
	{
		private int size;

		private SortedSet<byte> freeIds = new SortedSet<byte>();

		public IdPool(int size)
		{
			this.size = size;
			Reset();
		}

		/// <summary>
		/// -1 when every id is in use.
		/// </summary>
		public int GetId()
		{
			if (freeIds.Count == 0)
			{
				return -1;
			}
			byte id = freeIds.Min;
			freeIds.Remove(id);
			return id;
		}

		public void PutId(byte id)
		{
			if (id < size)
			{
				freeIds.Add(id);
			}
		}

		public void Reset()
		{
			freeIds.Clear();
			for (int i = 0; i < size; i++)
			{
				freeIds.Add((byte)i);
			}
		}
	}
}
