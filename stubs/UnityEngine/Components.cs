// Stand-in for the Unity engine: the built-in components and assets the game uses. Nothing is rendered or
// simulated; they hold their values, and sound and animation keep time as the frames run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}
	public class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Material() { }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component {
		Material m_Shared;
		bool m_Instanced;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; m_Instanced = false; } }
		// reading material gives this renderer's own copy, named "<name> (Instance)", made on first read
		public Material material {
			get {
				if (!m_Instanced && m_Shared != null) {
					m_Shared = new Material(m_Shared) { name = m_Shared.name + " (Instance)" };
					m_Instanced = true;
				}
				return m_Shared;
			}
			set { m_Shared = value; m_Instanced = false; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer {
		public float time;
		public float startWidth;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}
	// BoxCollider: the box its transform's position and size x lossyScale give (rotation is ignored).
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);

		// Where the line origin + direction * t enters the box, for t >= 0: t, the point (on the face) and the
		// face's normal. A line that starts inside the box or only runs along a face does not enter it.
		internal bool Entered(Vector3 origin, Vector3 direction, out float t, out Vector3 point, out Vector3 normal) {
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f, center = transform.position;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity, face = 0f;
			int axis = -1;
			point = normal = Vector3.zero;
			t = 0f;
			for (int i = 0; i < 3; i++) {
				float min = center[i] - Mathf.Abs(half[i]), max = center[i] + Mathf.Abs(half[i]);
				if (direction[i] == 0f) {
					if (origin[i] <= min || origin[i] >= max) return false;
					continue;
				}
				float tMin = (min - origin[i]) / direction[i], tMax = (max - origin[i]) / direction[i];
				if (Mathf.Min(tMin, tMax) > enter) { enter = Mathf.Min(tMin, tMax); axis = i; face = direction[i] > 0f ? min : max; }
				exit = Mathf.Min(exit, Mathf.Max(tMin, tMax));
			}
			if (axis < 0 || enter < 0f || enter >= exit) return false;
			t = enter;
			point = origin + direction * t;
			point[axis] = face;
			normal[axis] = direction[axis] > 0f ? -1f : 1f;
			return true;
		}
	}
	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}
	// CharacterController: Move shifts the transform by the motion and sets velocity. A motion that would enter a
	// solid box collider stops on its face, slides along it for the rest, and the mover's components hear
	// OnControllerColliderHit; a face met from above grounds it. SimpleMove ignores y and falls by gravity.
	public class CharacterController : Collider {
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		float fallSpeed;
		public void Move(Vector3 motion) {
			Vector3 from = transform.position, to = from + motion, point, normal, hitNormal = Vector3.zero;
			float t, first = 1f;
			BoxCollider wall = null;
			foreach (BoxCollider box in Physics.Colliders(~0))
				if (!box.isTrigger && box.gameObject != gameObject && box.Entered(from, motion, out t, out point, out normal) && t <= first) {
					first = t; to = point; wall = box; hitNormal = normal;
				}
			if (wall != null) to += (motion - hitNormal * Vector3.Dot(motion, hitNormal)) * (1f - first);
			transform.position = to;
			isGrounded = hitNormal.y > 0f;
			velocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
			if (wall != null)
				Host.SendPhysics(gameObject, "OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = wall, point = to, normal = hitNormal });
		}
		public void SimpleMove(Vector3 speed) {
			fallSpeed = (isGrounded ? 0f : fallSpeed) - 9.81f * Time.deltaTime;
			Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
		}
	}

	public class ControllerColliderHit {
		public CharacterController controller;
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float depth;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		// the enabled camera tagged MainCamera
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color;
		public Rect pixelInset;
	}

	public class Terrain : Component {
		public TerrainData terrainData;
	}
	public class TerrainData : Object {
		float[,] heights = new float[33, 33];
		public Vector3 size = new Vector3(100f, 100f, 100f);
		public int heightmapWidth { get { return heights.GetLength(1); } }
		public int heightmapHeight { get { return heights.GetLength(0); } }
		public float[,] GetHeights(int xBase, int yBase, int width, int height) {
			float[,] h = new float[height, width];
			for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) h[y, x] = heights[yBase + y, xBase + x];
			return h;
		}
		public void SetHeights(int xBase, int yBase, float[,] h) {
			for (int y = 0; y < h.GetLength(0); y++) for (int x = 0; x < h.GetLength(1); x++) heights[yBase + y, xBase + x] = h[y, x];
		}
	}

	public class AudioClip : Object {
		public float length = 1f;
	}

	// AudioSource: time runs on while it plays and it stops at the clip's end unless it loops.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float time;
		public bool isPlaying { get; private set; }
		float delayUntil = -1f;

		public void Play() {
			time = 0f;
			isPlaying = true;
			delayUntil = -1f;
			Host.Sounds.Add(clip != null ? clip.name : name);
		}
		public void PlayDelayed(float delay) { delayUntil = Time.time + delay; }
		public void Stop() { isPlaying = false; delayUntil = -1f; }

		void Update() {
			if (delayUntil >= 0f && Time.time >= delayUntil) Play();
			if (!isPlaying) return;
			time += Time.deltaTime;
			float length = clip != null ? clip.length : 0f;
			if (time < length) return;
			if (loop && length > 0f) time %= length;
			else isPlaying = false;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 1f; } }
	}

	// Animation: named states that keep time while enabled; Play starts one (a clip already playing is not
	// rewound) and stops the others.
	public class Animation : Behaviour {
		readonly List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;

		public AnimationState this[string name] {
			get { return states.FirstOrDefault(s => s.name == name); }
		}
		public void AddClip(AnimationClip c, string name) {
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode });
		}
		AnimationState State(string name) {
			AnimationState s = this[name];
			if (s == null) {
				s = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
				states.Add(s);
			}
			return s;
		}
		public bool Play(string name) {
			AnimationState s = State(name);
			foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.weight = 0f; }
			// a clip already playing goes on from where it is
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		// the animation system's step: after every script's Update, before LateUpdate
		internal void Animate() {
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (s.time < s.length || w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
				s.enabled = false;
				s.time = 0f;
			}
		}
	}
}
