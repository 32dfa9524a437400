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
        internal Material(Material source) { name = source.name; color = source.color; }

        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, which then stays true even with no clip; in Unity it is false
        /// without a clip and turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var a = (AudioSource)source;
            clip = a.clip; volume = a.volume;
        }
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Always returns true; Unity's Play returns false when there is no clip to play.
        /// </summary>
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

        // Each renderer has its own material, made on first use.
        public Material material
        {
            get
            {
                if (materialField == null) materialField = new Material();
                return materialField;
            }
            set { materialField = value; }
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            var r = (Renderer)source;
            if (r.materialField != null) material = new Material(r.materialField);
        }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
}
