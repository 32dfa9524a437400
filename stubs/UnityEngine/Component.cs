// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour, coroutines and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

        // Copies the state of the same component on the original, for Instantiate.
        internal virtual void CopyFrom(Component source, Func<Object, Object> remap) { }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;

        /// <summary>
        /// Internal in this stub, so game scripts can neither read nor set enabled, unlike Unity,
        /// where Behaviour.enabled is public.
        /// </summary>
        internal bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb) Engine.RefreshEnabled(mb);
            }
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap) => enabledField = ((Behaviour)source).enabledField;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;    // Awake was called
        internal bool started;  // Start was called
        internal bool live;     // OnEnable was the last of OnEnable/OnDisable called

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            Serialization.CopyFields((MonoBehaviour)source, this, remap);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int yieldFrame;       // the frame of the last yield; it resumes in a later frame
        internal double resumeAt;      // game time a WaitForSeconds waits for
        internal Coroutine waitFor;    // a yielded coroutine it waits for

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }
    }

    // The fields Unity's serializer keeps on a script: public or [SerializeField], not static,
    // readonly or [NonSerialized].
    static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        list.Add(f);
            return cache[type] = list.ToArray();
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsPlain(Type element) => !element.IsArray && !IsList(element);

        // A null string, array or List becomes an empty one, as after deserializing.
        internal static void FillEmpty(MonoBehaviour mb)
        {
            // Only strings, one-dimensional arrays and Lists are filled here; a null field of a
            // Serializable class stays null, unlike Unity, which gives it a new instance.
            foreach (FieldInfo f in Fields(mb.GetType()))
            {
                if (f.GetValue(mb) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(mb, "");
                else if (t.IsArray && t.GetArrayRank() == 1 && IsPlain(t.GetElementType())) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t) && IsPlain(t.GetGenericArguments()[0])) f.SetValue(mb, Activator.CreateInstance(t));
            }
        }

        internal static void CopyFields(MonoBehaviour source, MonoBehaviour target, Func<Object, Object> remap)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), remap));
            FillEmpty(target);
        }

        /// <summary>
        /// A field holding a plain class object is shared with the original here, unlike Unity's
        /// Instantiate, which gives the clone its own copy of a Serializable class value.
        /// </summary>
        static object Copy(object value, Func<Object, Object> remap)
        {
            switch (value)
            {
                case Object o: return remap(o);
                case Array a when a.Rank == 1:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), remap), i);
                    return array;
                case IList l when IsList(l.GetType()):
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l) list.Add(Copy(item, remap));
                    return list;
                default: return value;
            }
        }
    }
}
