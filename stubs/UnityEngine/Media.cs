// Stand-in for Unity's engine: media that keeps state and computes nothing more (audio, animation, renderers, materials).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }

        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var a = (AudioSource)source;
            clip = a.clip; volume = a.volume; loop = a.loop;
        }
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
        public bool Play(string animation) => isPlaying = true;
        public void Stop() => isPlaying = false;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            playAutomatically = ((Animation)source).playAutomatically;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            foreach (KeyValuePair<string, bool> p in ((Animator)source).bools) bools[p.Key] = p.Value;
        }
    }

    // Each renderer has its own material: reading material copies a shared one first, as in Unity.
    public class Renderer : Component
    {
        Material materialField;
        bool ownMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => materialField;
            set { materialField = value; ownMaterial = false; }
        }

        public Material material
        {
            get
            {
                if (!ownMaterial || materialField == null)
                {
                    materialField = materialField == null ? new Material() : new Material(materialField);
                    ownMaterial = true;
                }
                return materialField;
            }
            set { materialField = value; ownMaterial = true; }
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            var r = (Renderer)source;
            enabled = r.enabled;
            if (r.materialField != null) material = new Material(r.materialField);
        }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
}
