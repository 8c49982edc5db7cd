// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.U2D: plain components that hold what a view would draw.
// Nothing is rendered.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue = 0f, maxValue = 1f;
        /// <summary>Kept between minValue and maxValue.</summary>
        public float value { get => _value; set => _value = Math.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>A sprite atlas asset; the stand-in holds no sprites in it.</summary>
    public class SpriteAtlas : Object { }
}
