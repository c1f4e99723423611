// Stand-in for I2 MiniGames: PrizeWheel.StartSpinning raises its start event and, after a fixed spin time, its finish event. Not the real library.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace I2.MiniGames
{
	public class PrizeWheel : MonoBehaviour
	{
		public float spinTime = 2f;
		public UnityEvent onStartSpinning = new UnityEvent();
		public UnityEvent onFinishSpinning = new UnityEvent();

		public void StartSpinning(int forcedSlot)
		{
			onStartSpinning.Invoke();
			StartCoroutine(Spin());
		}

		private IEnumerator Spin()
		{
			yield return new WaitForSeconds(spinTime);
			onFinishSpinning.Invoke();
		}
	}
}
