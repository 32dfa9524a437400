// Stand-in for Unity's engine: GameObject (components, activation, finding by name and tag, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;    // kept through scene loads (DontDestroyOnLoad)
        internal bool prefab;  // kept outside the scene by the host
        Transform transformField;

        public GameObject(string name, params Type[] components)
            : this(name, components.Any(t => typeof(RectTransform).IsAssignableFrom(t)))
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        // With its transform only, and no messages.
        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            Attach(rectTransform ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag not
        /// defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => transformField;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        internal bool activeInHierarchy => activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfField || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) Engine.HierarchyChanged(this);
        }

        void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t) { transformField = t; components.Insert(0, t); }
            else components.Add(c);
            if (c is Camera cam) Engine.cameras.Add(cam);
        }

        // A new component of the type, made with its constructor, with no messages yet.
        internal Component AttachNew(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transformField is RectTransform))
                {
                    var rect = new RectTransform();
                    transformField.ReplaceWith(rect);
                    components.RemoveAt(0);
                    Attach(rect);
                }
                return transformField;
            }
            Component c = AttachNew(componentType);
            if (c is MonoBehaviour mb)
            {
                Serialization.FillEmpty(mb);
                Engine.ComponentAdded(mb);
            }
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }

        // Self included, active objects only, depth first.
        internal T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transformField.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformField; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Only an exact name matches here, whereas Unity's Find also takes a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(go => go.name == name);
        /// <summary>
        /// A tag that is not defined gives null or an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(go => go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(go => go.tag == tag).ToArray();

        // Calls the method of that name on every script of this object (active objects only).
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= value == null ? Engine.Send(mb, methodName) : Engine.Send(mb, methodName, value);
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }
}
