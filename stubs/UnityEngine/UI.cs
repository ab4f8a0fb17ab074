// A stand-in for the Unity engine (UnityEngine.UI): not Unity's code, only what the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        private float _fillAmount = 1f;
        private Color _color = new Color(1f, 1f, 1f, 1f);

        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                // Each set goes to EngineHost.Show with the old and new values, which Unity's
                // Image does not report.
                EngineHost.Show(gameObject, "fill ", EngineHost.Number(_fillAmount), EngineHost.Number(EngineHost.Clamp01(value)));
                _fillAmount = EngineHost.Clamp01(value);
            }
        }

        public Color color
        {
            get { return _color; }
            set { EngineHost.Show(gameObject, "colour ", _color.ToString(), value.ToString()); _color = value; }
        }
    }

    public class Text : Component
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { EngineHost.Show(gameObject, "text ", "\"" + _text + "\"", "\"" + value + "\""); _text = value; }
        }
    }
}
