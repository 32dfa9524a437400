// Stand-in for Unity's engine: Input as the host sets it for a frame, and the mouse and UI pointer messages it causes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static bool held, down, up, moved;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static GameObject mouseTarget;                 // the collider's object hit by the press
        static Component[] pointerTargets = new Component[0]; // the pointer handlers active at the press
        static PointerEventData pointer;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is ever reported down in this stub, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); held = down = true; }
        internal static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); moved = held; }
        internal static void Release() { held = false; up = true; }
        internal static void Key(KeyCode key) => keysDown.Add(key);

        static bool Alive(Component c) =>
            !c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.prefab
            && (!(c is Behaviour b) || b.enabled) && (!(c is MonoBehaviour mb) || mb.awake);

        static void Call<T>(Action<T> call)
        {
            foreach (T handler in pointerTargets.Where(Alive).OfType<T>().ToArray())
            {
                try { call(handler); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        static bool TargetAlive => mouseTarget != null && mouseTarget.activeInHierarchy;

        // The input phase of a frame.
        internal static void Dispatch()
        {
            Vector2 position = mousePosition;
            if (down)
            {
                Forget();
                Camera cam = Camera.main;
                if (cam != null && Physics.Raycast(cam.ScreenToWorldPoint(mousePosition), cam.transform.forward, out RaycastHit hit))
                    mouseTarget = hit.collider.gameObject;
                pointer = new PointerEventData { position = position, delta = Vector2.zero };
                // Every live pointer handler in the scene at the press gets the pointer messages,
                // with no UI raycast picking the object under the pointer as Unity's event system
                // does.
                pointerTargets = Engine.SceneObjects().SelectMany(go => go.components)
                    .Where(c => c is IEventSystemHandler && Alive(c)).ToArray();
                if (TargetAlive) Physics.SendTo(mouseTarget, "OnMouseDown");
                Call<IPointerDownHandler>(h => h.OnPointerDown(pointer));
            }
            // OnMouseDrag is sent only on frames where the pointer moved while held, whereas Unity
            // sends it every frame the button is held.
            if (moved && pointer != null)
            {
                pointer.delta = position - pointer.position;
                pointer.position = position;
                if (TargetAlive) Physics.SendTo(mouseTarget, "OnMouseDrag");
                Call<IDragHandler>(h => h.OnDrag(pointer));
            }
            if (up && pointer != null)
            {
                pointer.delta = Vector2.zero;
                pointer.position = position;
                if (TargetAlive) Physics.SendTo(mouseTarget, "OnMouseUp");
                Call<IPointerUpHandler>(h => h.OnPointerUp(pointer));
                Forget();
            }
        }

        internal static void EndFrame()
        {
            down = up = moved = false;
            keysDown.Clear();
        }

        // Forgets what the press captured.
        internal static void Forget()
        {
            mouseTarget = null;
            pointerTargets = new Component[0];
            pointer = null;
        }

        internal static void Reset()
        {
            Forget();
            EndFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }
}
