/*
 * Keeps its GameObject alive across scene loads once it wakes.
 */
using UnityEngine;

namespace WELRENIX.Utility
{
    public class PersistGameObject : MonoBehaviour
    {
        private void Awake()
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
    }
}
