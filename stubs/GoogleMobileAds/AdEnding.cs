// Part of the Google Mobile Ads stand-in: ends a shown ad a moment later, on a later frame,
// from a hidden helper object that removes itself afterwards.
using System;
using UnityEngine;

namespace GoogleMobileAds.Android
{
	internal class AdEnding : MonoBehaviour
	{
		// How long a shown ad stays on the screen, in seconds of the loop's clock.
		const float Duration = 1f;

		Action onEnd;
		float endTime;

		public static void After(Action onEnd)
		{
			GameObject go = new GameObject("AdEnding");
			UnityEngine.Object.DontDestroyOnLoad(go);
			AdEnding ending = go.AddComponent<AdEnding>();
			ending.onEnd = onEnd;
			ending.endTime = Time.realtimeSinceStartup + Duration;
		}

		void Update()
		{
			if (onEnd == null || Time.realtimeSinceStartup < endTime) return;
			Action end = onEnd;
			onEnd = null;
			Destroy(gameObject);
			end();
		}
	}
}
