using UnityEngine;

namespace RenviRio
{
    /// <summary>
    /// Host for request coroutines; it is destroyed immediately once a request ends, or when the
    /// application quits.
    /// </summary>
    public class CoroutineManager : MonoBehaviour
    {

        public void Destroy()
        {
            DestroyImmediate(this.gameObject);
        }

        void OnApplicationQuit()
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
