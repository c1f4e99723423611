// Stand-in for spine-unity: SkeletonAnimation and SkeletonGraphic hold an AnimationState and advance it each frame; nothing is drawn. Not the real library.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public Spine.AnimationState state;

		public Spine.AnimationState AnimationState
		{
			get { return state; }
		}

		void Awake()
		{
			state = new Spine.AnimationState();
		}

		void Update()
		{
			state.Update(Time.deltaTime);
		}
	}

	public class SkeletonGraphic : MonoBehaviour
	{
		public string startingAnimation;
		public bool startingLoop;
		public float timeScale = 1f;

		public Spine.AnimationState AnimationState { get; private set; }

		void Awake()
		{
			Initialize(false);
		}

		public void Initialize(bool overwrite)
		{
			if (AnimationState != null && !overwrite)
			{
				return;
			}
			AnimationState = new Spine.AnimationState();
			if (!string.IsNullOrEmpty(startingAnimation))
			{
				AnimationState.SetAnimation(0, startingAnimation, startingLoop);
			}
		}

		void Update()
		{
			AnimationState.Update(Time.deltaTime * timeScale);
		}
	}
}
