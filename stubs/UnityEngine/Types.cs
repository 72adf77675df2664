// Stand-in of the Unity engine: value types and components that only hold state, as no renderer,
// audio device or physics runs here.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Held as Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// The angles are kept exactly as given, without Unity's wrapping of eulerAngles into the
        /// range 0 to 360.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public class Material : Object { public Color color; }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }

    /// <summary>The host makes one for the object hit.</summary>
    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Collision(GameObject hit) { gameObject = hit; }
    }

    public class MeshRenderer : Component
    {
        Material m_material;
        public Material material { get { return m_material; } set { m_material = value; } }
        /// <summary>
        /// Both return the same shared Material, whereas Unity's material gives this renderer its
        /// own copy, so here a colour change reaches every renderer that shares it.
        /// </summary>
        public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
    }

    public class Skybox : Behaviour { public Material material; }
    public class Light : Behaviour { public Color color; }
    public class ParticleSystem : Component { public Color startColor; }
    public class Camera : Behaviour { public float aspect; }
    public class CanvasGroup : Component { public bool interactable = true, blocksRaycasts = true; }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The body is empty, so no animation state changes, unlike Unity.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    /// <summary>No audio device: it holds what would be playing and the last one-shot clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastOneShot;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { lastOneShot = oneShot; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour { public bool interactable = true; }
}
