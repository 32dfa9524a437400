// Stand-in for Unity's engine: Transform, a node of the scene hierarchy with its local and world pose.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPositionField = Vector3.zero;
        /// <summary>
        /// The local rotation is reached only through rotation and Rotate; Unity also exposes it as
        /// localRotation.
        /// </summary>
        Quaternion localRotationField = Quaternion.identity;
        Vector3 localScaleField = Vector3.one;
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
        public Vector3 localScale { get => localScaleField; set => localScaleField = value; }

        // world = parent.position + parent.rotation * Scale(parent.lossyScale, localPosition)
        public Vector3 position
        {
            get => parentField == null ? localPosition
                : parentField.position + parentField.rotation * Vector3.Scale(parentField.lossyScale, localPosition);
            set => localPosition = parentField == null ? value
                : InverseScale(Quaternion.Inverse(parentField.rotation) * (value - parentField.position), parentField.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotationField : parentField.rotation * localRotationField;
            set => localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        /// <summary>
        /// Read-only here, while Unity's eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        /// <summary>
        /// Internal here, unlike Unity's public lossyScale.
        /// </summary>
        internal Vector3 lossyScale => parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        static Vector3 InverseScale(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public Transform parent { get => parentField; set => SetParent(value, true); }
        /// <summary>
        /// Internal here, while Unity's root is public.
        /// </summary>
        internal Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// its own exception.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            SetParentQuiet(parent, worldPositionStays);
            if (wasActive != gameObject.activeInHierarchy) Engine.HierarchyChanged(gameObject);
        }

        internal void SetParentQuiet(Transform parent, bool worldPositionStays)
        {
            if (!ReferenceEquals(parent, null) && parent.destroyed) parent = null;
            if (ReferenceEquals(parent, parentField)) return;
            for (Transform t = parent; t != null; t = t.parentField)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("A transform can't be parented to its own child.");
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            parentField?.children.Remove(this);
            parentField = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                Engine.SetFlags(gameObject, parent.gameObject.keep, parent.gameObject.prefab);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : InverseScale(worldScale, parent.lossyScale);
            }
        }

        // Puts another transform in this one's place (a GameObject taking a RectTransform).
        internal void ReplaceWith(Transform other)
        {
            other.CopyFrom(this, o => o);
            other.parentField = parentField;
            if (parentField != null) parentField.children[parentField.children.IndexOf(this)] = other;
            foreach (Transform child in children) { child.parentField = other; other.children.Add(child); }
            children.Clear();
            parentField = null;
            destroyed = true;
        }

        // Rotates in local space.
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotationField = localRotationField * Quaternion.Euler(xAngle, yAngle, zAngle);

        // A child by name, or by a path of names separated by '/'.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            var t = (Transform)source;
            localPositionField = t.localPosition;
            localRotationField = t.localRotationField;
            localScaleField = t.localScaleField;
        }
    }
}
