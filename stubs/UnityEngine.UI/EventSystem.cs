// Stands in for Unity's EventSystem, PointerEventData and RaycastResult; the host lists the UI objects' screen rects that catch the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        // Host-set: UI objects that block the pointer, each with its screen rect (pixels, origin at
        // the bottom left). Only active objects count; later entries are on top.
        public static readonly List<(GameObject go, Rect screenRect)> uiRects = new List<(GameObject, Rect)>();

        static EventSystem() => Engine.OnReset += () => { systems.Clear(); uiRects.Clear(); };

        public static EventSystem current
        {
            get { systems.RemoveAll(e => e == null); return systems.Count > 0 ? systems[0] : null; }
        }

        public int pixelDragThreshold { get; set; } = 10;

        void OnEnable() { if (!systems.Contains(this)) systems.Add(this); }
        void OnDisable() { systems.Remove(this); }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            for (int i = uiRects.Count - 1; i >= 0; i--)
            {
                (GameObject go, Rect r) = uiRects[i];
                if (go != null && go.activeInHierarchy && r.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }

        // pointerId -1 is the mouse; otherwise the touch with that fingerId.
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            var ped = new PointerEventData(this);
            if (pointerId < 0) ped.position = Input.mousePosition;
            else
            {
                int i = System.Array.FindIndex(Input.touches, t => t.fingerId == pointerId);
                if (i < 0) return false;
                ped.position = Input.GetTouch(i).position;
            }
            var hits = new List<RaycastResult>();
            RaycastAll(ped, hits);
            return hits.Count > 0;
        }
    }
}
