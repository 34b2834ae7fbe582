using UnityEngine;

public class LazyLoad : MonoBehaviour
{
        // It is better for optimization if you create a child of the object you want
        // to charge later, disable all your components and move your child under this script.
        public GameObject GO;
        public float TimeDelay = 0.3f;

        void Awake()
        {
            // Stays hidden until the delayed call runs.
            GO.SetActive(false);
        }

        void LazyEnable()
        {
            GO.SetActive(true);
        }

        void OnEnable()
        {
            Invoke("LazyEnable", TimeDelay);
        }

        void OnDisable()
        {
            // Cancels a pending enable, so a quick disable can't switch GO on later.
            CancelInvoke("LazyEnable");
            GO.SetActive(false);
        }
}
