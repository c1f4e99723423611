using System.Collections.Generic;
using UnityEngine;

namespace UnifiedNetwork
{
	/// <summary>
	/// Runs the registered dispatchers every frame. It is made on first use, on an object of its own
	/// that survives scene loads.
	/// </summary>
	public class DispatcherUpdate : MonoBehaviour
	{
		private static DispatcherUpdate instance;

		private List<Dispatcher> dispatchers = new List<Dispatcher>();

		public static DispatcherUpdate Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject holder = new GameObject("DispatcherUpdate");
					DontDestroyOnLoad(holder);
					instance = holder.AddComponent<DispatcherUpdate>();
				}
				return instance;
			}
		}

		public void Register(Dispatcher dispatcher)
		{
			if (!dispatchers.Contains(dispatcher))
			{
				dispatchers.Add(dispatcher);
			}
		}

		public void Unregister(Dispatcher dispatcher)
		{
			dispatchers.Remove(dispatcher);
		}

		private void Update()
		{
			Dispatcher[] current = dispatchers.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				current[i].Update();
			}
		}
	}
}
