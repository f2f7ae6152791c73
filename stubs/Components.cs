// Stand-in for Unity's engine (not the engine): its plain components - Camera, Animator, AudioSource/AudioClip, ParticleSystem, Renderer, SpriteRenderer, Sprite, LineRenderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // A plain fixed mapping: camera position plus (screen point - (960, 540)) / 100.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 960) / 100, (position.y - 540) / 100, position.z);
    }

    // Keeps the values it is given; plays nothing.
    public sealed class Animator : Behaviour
    {
        private Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;

        public void SetFloat(string name, float value) => values[name] = value;

        public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0f;

        public void SetTrigger(string name) => values[name] = true;

        public void Play(string stateName)
        {
        }

        internal override void AfterClone() => values = new Dictionary<string, object>(values);
    }

    public sealed class AudioClip : Object
    {
        // Stand-in only: a blank clip with a name.
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        // Stand-in only: the clips played by PlayOneShot, all sources together (cleared by Engine.Reset).
        public static readonly List<AudioClip> OneShots = new List<AudioClip>();

        public float volume = 1;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => OneShots.Add(clip);
    }

    // Starts when created; alive for one second after it starts.
    public sealed class ParticleSystem : Component
    {
        private double started = Time.Now;

        public void Play() => started = Time.Now;

        public bool IsAlive() => Time.Now - started < 1 - 1e-6;

        internal override void AfterClone() => started = Time.Now;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        // The sprite's size times the object's absolute scale, centred on its position.
        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size, s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public sealed class Sprite : Object
    {
        private readonly Vector2 size;

        // Stand-in only: a blank sprite of that size (world units).
        public Sprite(Vector2 size)
        {
            this.size = size;
        }

        public Bounds bounds => new Bounds(Vector3.zero, size);
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length)
            {
                System.Array.Resize(ref positions, index + 1);
            }
            positions[index] = position;
        }
    }
}
