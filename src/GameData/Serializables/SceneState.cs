using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One state of a scene: the actions run on entering, leaving and each turn, the actions run
	/// before every player command, its light value and its audio.
	/// </summary>
	public class SceneState : ObjectState
	{
		[XmlArray("Enter")]
		[XmlArrayItem("Action")]
		public List<Action> Enter = new List<Action>();
		[XmlArray("Exit")]
		[XmlArrayItem("Action")]
		public List<Action> Exit = new List<Action>();
		[XmlArray("OnTurn")]
		[XmlArrayItem("Action")]
		public List<Action> OnTurn = new List<Action>();
		[XmlElement("BeforeInteraction")]
		public ActionGroup BeforeInteraction = new ActionGroup();
		[XmlElement("LightValue")]
		public float LightValue = 0f;
		[XmlElement("SceneAudio")]
		public List<SceneAudio> Audio = new List<SceneAudio>();

		/// <summary>
		/// Takes the scene's name when the state has none, and merges in the scene defaults:
		/// their interactions for commands and activators this state does not define, and their
		/// BeforeInteraction when this state has none.
		/// </summary>
		public void Initialize(Scene owner, SceneState defaults)
		{
			if (string.IsNullOrEmpty(Name) && owner != null)
				Name = owner.Name;

			if (defaults == null)
				return;

			foreach (Interaction interaction in defaults.Interactions)
			{
				if (!Interactions.Exists(i => i.Command == interaction.Command && i.Activator == interaction.Activator))
					Interactions.Add(interaction);
			}

			if (BeforeInteraction.Actions.Count == 0)
				BeforeInteraction = defaults.BeforeInteraction;
		}
	}
}
