/*
 * Sets the scene audio volume multiplier to Volume over FadeDuration; the defaults fade to 0 over
 * 1.
 */
using WELRENIX.Input;
using WELRENIX.Sound;

namespace WELRENIX.GameData.Serializables
{
    public class FadeSceneAudio : Action
    {
        public float Volume = 0;
        public float FadeDuration = 1f;

        public override void Execute(InteractionData interactionData)
        {
            SceneAudioManager.Instance.SetVolumeMultiplier(Volume, FadeDuration);
        }
    }
}
