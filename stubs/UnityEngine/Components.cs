// A stand-in for the Unity engine (2D physics, rendering and sound components): not Unity's code, only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class SpriteRenderer : Component
    {
        private Color _color = new Color(1f, 1f, 1f, 1f);

        public Color color
        {
            get { return _color; }
            set { EngineHost.Show(gameObject, "colour ", _color.ToString(), value.ToString()); _color = value; }
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out bool old);
            EngineHost.Show(gameObject, "animator " + name + " ", old ? "true" : "false", value ? "true" : "false");
            bools[name] = value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        private float _volume = 1f;
        public AudioClip clip;

        public float volume
        {
            get { return _volume; }
            set
            {
                EngineHost.Show(gameObject, "volume ", EngineHost.Number(_volume), EngineHost.Number(EngineHost.Clamp01(value)));
                _volume = EngineHost.Clamp01(value);
            }
        }

        /// <summary>
        /// Play only prints the object's name and the clip's name, or "nothing", and no sound is
        /// heard; Unity plays the clip through the source.
        /// </summary>
        public void Play()
        {
            EngineHost.Print(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
        }
    }
}
