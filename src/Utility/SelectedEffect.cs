/*
 * Base for components that switch a selection effect on and off; subclasses get the item graphics
 * through Initialize and report their state via isOn.
 */
using WELRENIX.Main;
using System.Collections.Generic;
using UnityEngine;

namespace WELRENIX.Utility
{
    public abstract class SelectedEffect : MonoBehaviour
    {
        public abstract bool isOn
        {
            get;
        }

        public abstract void Enable();
        public abstract void Disable();

        public abstract void Initialize(IEnumerable<ItemGraphic> graphics);
    }
}
