using UnityEngine;

namespace Talmenix.Product
{
    /// <summary>
    /// Base of the back-key handlers: the Android back key arrives as Escape.
    /// </summary>
    public abstract class BabyEscapeModuleBase : MonoBehaviour
    {
        protected virtual void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscapeClick();
            }
        }

        public abstract void OnEscapeClick();
    }
}
