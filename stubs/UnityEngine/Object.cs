// Stand-in for Unity's engine: the base Object (null once destroyed, Instantiate, Destroy, finding objects).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        static int lastId;
        string objectName = "";
        internal bool destroyed;
        internal readonly int id = ++lastId;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, true, position, rotation);

        // At the end of the current frame (the next one when called between frames), or after t seconds of game time.
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Takes the root of any object passed; Unity keeps only root objects and components on
            // them, and for a child it warns and keeps nothing.
            GameObject root = go.transform.root.gameObject;
            Engine.SetFlags(root, keep: true, prefab: root.prefab);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Find(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => Find(type).FirstOrDefault();

        // Objects and components on active scene objects (kept ones included), in creation order.
        static IEnumerable<Object> Find(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    // Copies a GameObject's hierarchy for Instantiate.
    static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, bool setPose, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object plain = original is Material m ? new Material(m) : (Object)CloneShallow(original);
                plain.name = original.name + "(Clone)";
                return (T)plain;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            Func<Object, Object> remap = o => !ReferenceEquals(o, null) && map.TryGetValue(o, out Object c) ? c : o;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c, remap);

            Transform t = copy.transform;
            if (parent != null) t.SetParentQuiet(parent, false);
            else if (source.transform.parent != null) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            if (setPose) { t.position = position; t.rotation = rotation; }

            Engine.HierarchyChanged(copy);
            return (T)map[original];
        }

        static object CloneShallow(object o) =>
            typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(o, null);

        static GameObject CopyTree(GameObject source, GameObject parentCopy, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.tag = source.tag;
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
                map[c] = go.AttachNew(c.GetType());
            if (parentCopy != null) go.transform.SetParentQuiet(parentCopy.transform, false);
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, go, map);
            return go;
        }
    }
}
