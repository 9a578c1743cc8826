// Stands in for Unity's uGUI components: Graphic, Text, Image, Selectable, Button, Slider, ScrollRect and the layout groups (state only, no drawing).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        // As in Unity: the sprite's pixel size at the canvas' 100 reference pixels per unit.
        public override void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            float k = 100f / sprite.pixelsPerUnit;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width * k, sprite.rect.height * k);
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [field: NonSerialized] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A click as the UI delivers it: only an active, enabled, interactable button reacts.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float v;
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
