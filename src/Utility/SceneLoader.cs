/*
 * Loads a scene asynchronously but holds back its activation; once loading reaches the hold point
 * it marks itself Ready and tells the SceneManager, which can then call Activate and afterwards
 * Cleanup to destroy this loader.
 */
using WELRENIX.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WELRENIX.Utility
{
    public class SceneLoader : WelrenixBase
    {
        private AsyncOperation m_operation;

        public bool Ready { get; private set; }

        protected override void DoAwake()
        {
            // The loader must outlive the scene change it starts so its coroutine and Cleanup can
            // still run.
            GameObject.DontDestroyOnLoad(gameObject);
        }

        //
        // Public Methods
        //
        public void Load(int index)
        {
            m_operation = Application.LoadLevelAsync(index);
            StartCoroutine(LoadRoutine());
        }

        public void Load(string name)
        {
            m_operation = Application.LoadLevelAsync(name);
            StartCoroutine(LoadRoutine());
        }

        public void Activate()
        {
            if (m_operation != null)
            {
                m_operation.allowSceneActivation = true;
            }
        }

        // Call after activating the scene
        public void Cleanup()
        {
            m_operation = null;
            StopAllCoroutines();
            GameObject.Destroy(this.gameObject);
        }

        //
        // Private Methods
        //
        private IEnumerator LoadRoutine()
        {
            if (m_operation != null)
            {
                // Wait until level is ready to activate
                m_operation.allowSceneActivation = false;
                // With activation disabled Unity stops progress at 0.9 when everything but
                // activation is done, so this loop ends there rather than at 1.0.
                while (m_operation.progress < 0.9f)
                {
                    yield return null;
                }
            }

            Ready = true;
            WELRENIX.Main.SceneManager.Instance.OnSceneReady(this);
        }
    }
}
