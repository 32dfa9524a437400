// Stand-in for Unity's engine: Camera, with an orthographic mapping between screen and world.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;

        // The first active, enabled camera whose object is tagged MainCamera.
        public static Camera main =>
            Engine.cameras.FirstOrDefault(c => c.enabled && !c.destroyed && !c.gameObject.prefab && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        // The screen spans 2*halfWidth by 2*halfHeight world units around the camera; z is the
        // distance along its forward.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            return t.position
                + t.right * ((position.x / Screen.width - 0.5f) * 2f * HalfWidth)
                + t.up * ((position.y / Screen.height - 0.5f) * 2f * HalfHeight)
                + t.forward * position.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            return new Vector3(
                (Vector3.Dot(d, t.right) / (2f * HalfWidth) + 0.5f) * Screen.width,
                (Vector3.Dot(d, t.up) / (2f * HalfHeight) + 0.5f) * Screen.height,
                Vector3.Dot(d, t.forward));
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var c = (Camera)source;
            fieldOfView = c.fieldOfView; orthographicSize = c.orthographicSize;
        }
    }
}
