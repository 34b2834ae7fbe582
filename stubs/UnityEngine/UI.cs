// Stand-in for UnityEngine.UI's Slider: a value kept within its range.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float current = 1f;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
