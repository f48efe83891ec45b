/*
 * Stand-in for the game engine's (Unity's) 2D rendering, physics and audio components: Camera
 * (orthographic, screen to world), Texture2D pixels, Sprite bounds, SpriteRenderer, LineRenderer,
 * BoxCollider2D (sized from the sprite when added), CanvasGroup, AudioClip and AudioSource (playing
 * until stopped or the clip's length has passed). Nothing is drawn: the state is kept for the game.
 */
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        public static Camera main
        {
            get { return Player.LoadedObjects().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Screen to world here uses only the camera's position, with Screen.height / (2 *
            // orthographicSize) pixels per world unit, and ignores its rotation, where Unity's
            // ScreenToWorldPoint uses the camera's full transform. At 1280 by 720 with size 5 that
            // is 72 pixels per unit, so screen (712, 360) lands one unit right of the camera.
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - Screen.width / 2f) / pixelsPerUnit, camera.y + (position.y - Screen.height / 2f) / pixelsPerUnit, camera.z + position.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// This always returns true and only takes z from the rect, whereas Unity casts a ray onto
        /// the rect's plane and returns false when it misses.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint.z = rect.position.z;
            return true;
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public sealed class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public void SetPixel(int x, int y, Color color)
        {
            // Out-of-range coordinates are dropped here, while Unity clamps or repeats them
            // according to the texture's wrap mode.
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                pixels[y * width + x] = color;
            }
        }

        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

        /// <summary>
        /// Empty here, while Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
            var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
            return new Sprite { texture = texture, bounds = new Bounds(center, size), name = "Sprite" };
        }
    }

    public sealed class SpriteRenderer : Component
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public sealed class LineRenderer : Component
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];
        [SerializeField] float m_WidthMultiplier = 1f;

        public int numPositions
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value); }
        }

        public float widthMultiplier
        {
            get { return m_WidthMultiplier; }
            set { m_WidthMultiplier = value; }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] Vector2 m_Offset;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(m_Offset, scale), Vector3.Scale(m_Size, scale));
            }
        }

        internal override void OnAdded()
        {
            var renderer = GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.sprite != null)
            {
                m_Size = renderer.sprite.bounds.size;
                m_Offset = renderer.sprite.bounds.center;
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        float endTime = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        /// <summary>
        /// Playing time here ignores pitch, while Unity's pitch changes playback speed and so how
        /// long a clip plays.
        /// </summary>
        public bool isPlaying
        {
            get { return loop ? endTime == float.PositiveInfinity : Time.unscaledTime < endTime; }
        }

        public void Play()
        {
            endTime = loop ? float.PositiveInfinity : Time.unscaledTime + (clip != null ? clip.length : 0f);
            // Each Play is logged here, which Unity does not do.
            Debug.Log("Audio: " + name + " plays " + (clip != null ? clip.name : "nothing"));
        }

        public void Stop()
        {
            endTime = float.NegativeInfinity;
        }
    }
}
