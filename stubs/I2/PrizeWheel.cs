// Stand-in for I2 MiniGames: PrizeWheel.StartSpinning raises its start event and, after a fixed spin time, its finish event with the chosen slot. Not the real library.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace I2.MiniGames
{
	public class PrizeWheel : MonoBehaviour
	{
		[Serializable]
		public class SlotEvent : UnityEvent<int>
		{
		}

		public float spinTime = 2f;
		public UnityEvent onStartSpinning = new UnityEvent();
		public SlotEvent onFinishSpinning = new SlotEvent();

		public void StartSpinning(int forcedSlot)
		{
			onStartSpinning.Invoke();
			StartCoroutine(Spin(forcedSlot));
		}

		private IEnumerator Spin(int slot)
		{
			yield return new WaitForSeconds(spinTime);
			onFinishSpinning.Invoke(slot);
		}
	}
}
