/*
 * On Awake, either destroys its own GameObject at once or keeps it and attaches a DestroyInBuilds
 * component, as DestroyOnLoad chooses.
 */
using WELRENIX.GUI;
using UnityEngine;

namespace WELRENIX.Utility
{
    public class LoadBehaviour : MonoBehaviour
    {
        public bool DestroyOnLoad = false;

        private void Awake()
        {
            if (DestroyOnLoad)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                gameObject.AddComponent<DestroyInBuilds>();
            }
        }
    }
}
