// Stands in for Unity's uGUI components: Graphic, Text, Image, Button, Slider, ScrollRect and HorizontalLayoutGroup (state only, no drawing).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        // As in Unity: the sprite's pixel size at the canvas' 100 reference pixels per unit.
        public void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            float k = 100f / sprite.pixelsPerUnit;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width * k, sprite.rect.height * k);
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [field: NonSerialized] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A click as the UI delivers it: only an active, enabled, interactable button reacts.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing { get; set; }
    }
}
