// Stand-in for the Glow image effect of Unity's Standard Assets (a renderer piece): a plain component on the
// camera that holds its settings and renders nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour {
	public int blurIterations = 1;
	public float glowIntensity = 1.5f;
	public Color glowTint = new Color(1f, 1f, 1f, 0f);
}
