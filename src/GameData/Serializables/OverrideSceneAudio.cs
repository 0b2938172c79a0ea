/*
 * Hands the SceneAudio entries read from XML to SceneAudioManager as the scene's audio overrides.
 * An empty list is passed on as is.
 */
using WELRENIX.Input;
using WELRENIX.Sound;
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Scene;

namespace WELRENIX.GameData.Serializables
{
    public class OverrideSceneAudio : Action
    {
        [XmlElement("SceneAudio")]
        public List<SceneAudio> Overrides = new List<SceneAudio>();

        public override void Execute(InteractionData interactionData)
        {
            SceneAudioManager.Instance.SetSceneAudioOverrides(Overrides);
        }
    }
}
