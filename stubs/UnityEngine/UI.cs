// Stand-in for UnityEngine.UI's Slider: a value kept within its default range, 0 to 1.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current = 1f;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }
}
