// Stand-in for the Unity engine: the renderers, assets, colliders, particle systems and audio that the game's
// scripts use. Nothing is drawn or heard; each keeps the state that Unity documents for it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>With no camera here, a renderer counts as seen while it is enabled on an active object.</summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }

        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        public Vector3 GetPosition(int index) => points[index];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Never gives null: any name makes a new shader, whereas Unity returns null when no shader
        /// of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores its texture, rect and pivot, which Unity's sprite keeps.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { }
        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
        public void SetFloat(string property, float value) => floats[property] = value;
        /// <summary>
        /// An unset property gives 0, and the shader passed to the constructor is ignored, while
        /// Unity takes property defaults from the material's shader.
        /// </summary>
        public float GetFloat(string property) => floats.TryGetValue(property, out float f) ? f : 0f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        int particleCount;
        Color startColor = Color.white;

        public MainModule main => new MainModule(this);

        /// <summary>Starts emitting; a burst of particles appears.</summary>
        public void Play()
        {
            isPlaying = true;
            particleCount = Math.Max(particleCount, 1);
        }

        public void Stop() => isPlaying = false;
        public void Clear() => particleCount = 0;

        /// <summary>Writes through to its system, as Unity's modules do.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor
            {
                get => new MinMaxGradient(system.startColor);
                set => system.startColor = value.color;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double startedAt = double.NegativeInfinity;

        /// <summary>Plays the clip from its start; nothing plays without one.</summary>
        public void Play()
        {
            // Timed by Engine.time, which timeScale scales, so isPlaying ends after clip.length of
            // scaled time. Unity's audio plays in real time whatever Time.timeScale is.
            if (clip != null) startedAt = Engine.time;
        }

        public bool isPlaying => clip != null && Engine.time - startedAt < clip.length;
    }
}
