/*
 * Lazily creates one shared Updater that survives scene loads and fans its per-update hook out to
 * registered callbacks; callers add a delegate to run on every DoUpdate and remove it when done.
 */
using UnityEngine;

namespace WELRENIX.Main
{
    public class Updater : WelrenixBase
    {
        private static Updater m_instance;
        public static Updater Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = CreateInstance<Updater>();
                    GameObject.DontDestroyOnLoad(m_instance.gameObject);
                }

                return m_instance;
            }
        }

        public delegate void UpdateDelegate();
        private UpdateDelegate OnUpdate;

        public void AddDelegate(UpdateDelegate updateDelegate)
        {
            OnUpdate += updateDelegate;
        }

        public void RemoveDelegate(UpdateDelegate updateDelegate)
        {
            OnUpdate -= updateDelegate;
        }

        protected override void DoUpdate()
        {
            // Null when nothing is registered, including after the last delegate is removed or
            // after DoDestroy clears it.
            if (OnUpdate != null)
            {
                OnUpdate();
            }
        }

        protected override void DoDestroy()
        {
            OnUpdate = null;
        }
    }
}
