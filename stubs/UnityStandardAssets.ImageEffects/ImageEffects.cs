// Stand-in for Unity's Standard Assets image effects on a camera: they hold their settings and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
	}

	public class BloomOptimized : MonoBehaviour
	{
		public float intensity;
	}
}
