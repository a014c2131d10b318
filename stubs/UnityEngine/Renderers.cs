// Part of the stand-in for the Unity engine: the components that draw, collide, animate or play
// sound in Unity. Nothing is drawn or played here; they keep their values, and TextMesh's text is
// what the text screen prints. Renderer bounds are empty boxes at the object's position.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public int sortingLayerID;
        public int sortingOrder;
        public Material material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // No geometry here: an empty box at the object's position.
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private TextAnchor m_Anchor = TextAnchor.UpperLeft;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private int m_FontSize;
        [SerializeField] private float m_CharacterSize = 1f;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public TextAnchor anchor { get { return m_Anchor; } set { m_Anchor = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public float characterSize { get { return m_CharacterSize; } set { m_CharacterSize = value; } }
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Animator : Behaviour
    {
    }

    // Keeps what a sound manager sets; no sound is played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
