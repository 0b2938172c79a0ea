using UnityEngine;
using WELRENIX.StateMachine;

namespace WELRENIX.Sound
{
    /// <summary>
    /// Fades a clip's VolumeModifier from its value on entry to the target over the duration.
    /// Leaving the state early sets the target at once; once reached, the state leaves the
    /// modifier alone.
    /// </summary>
    public class FadeVolumeModifierState : IState<ISoundClip>
    {
        private float m_target;
        private float m_duration;
        private float m_start;
        private float m_elapsed;

        public FadeVolumeModifierState(float targetModifier, float duration)
        {
            m_target = targetModifier;
            m_duration = duration;
        }

        public void Enter(ISoundClip owner)
        {
            m_start = owner.VolumeModifier;
            m_elapsed = 0f;

            if (m_duration <= 0f)
                owner.VolumeModifier = m_target;
        }

        public void Update(ISoundClip owner)
        {
            if (m_elapsed >= m_duration)
                return;

            m_elapsed += Time.deltaTime;

            if (m_elapsed < m_duration)
                owner.VolumeModifier = m_start + (m_target - m_start) * (m_elapsed / m_duration);
            else
                owner.VolumeModifier = m_target;
        }

        public void Exit(ISoundClip owner)
        {
            if (m_elapsed < m_duration)
            {
                m_elapsed = m_duration;
                owner.VolumeModifier = m_target;
            }
        }
    }
}
