// Stand-in for Unity's UI and rendering parts that the game touches: UnityEngine.UI (Graphic, Image, Button,
// Slider), TMPro (TMP_Text, TextMeshProUGUI, TMP_Dropdown), UnityEngine.EventSystems' handlers, Light,
// Material and MeshRenderer. Nothing is drawn; values are kept for the host to show.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        private Material[] slots = new Material[0];
        public Material[] sharedMaterials { get { return slots.ToArray(); } set { slots = value.ToArray(); } }
        /// <summary>
        /// Unity's materials getter hands out per-renderer copies named with an " (Instance)"
        /// suffix, but this stub returns the shared materials themselves.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }

    public class MeshRenderer : Renderer { }

    namespace EventSystems
    {
        public class BaseEventData { }
        public class PointerEventData : BaseEventData { }
        public interface IEventSystemHandler { }
        public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
        public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
        public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
        public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    }

    namespace UI
    {
        public class Graphic : Behaviour
        {
            public Color color { get; set; } = Color.white;
        }

        public class Image : Graphic { }

        public class Selectable : Behaviour
        {
            public bool interactable { get; set; } = true;
        }

        public class Button : Selectable
        {
            public class ButtonClickedEvent : UnityEvent { }
            public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        }

        public class Slider : Selectable
        {
            public class SliderEvent : UnityEvent<float> { }
            private float current;
            public float minValue, maxValue = 1;
            public SliderEvent onValueChanged { get; set; } = new SliderEvent();

            /// <summary>
            /// Clamped to minValue..maxValue; onValueChanged fires when the value changes.
            /// </summary>
            public float value
            {
                get { return current; }
                set
                {
                    var v = Mathf.Clamp(value, minValue, maxValue);
                    if (v == current) return;
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
        public float alpha
        {
            get { return color.a; }
            set { var c = color; c.a = value; color = c; }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public int value { get; set; }
    }
}
