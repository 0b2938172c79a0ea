using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Sound;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Plays, pauses or stops the sound clip Name, with the given volume and looping.
	/// </summary>
	public class UpdateAudio : Action
	{
		public enum TrackOption
		{
			Play,
			Pause,
			Stop
		}

		public string Name = string.Empty;
		public bool Loop = false;
		public TrackOption Option = TrackOption.Play;
		public float Volume = 1f;

		public override void Execute(InteractionData interactionData)
		{
			ISoundClip clip = SoundManager.Instance.GetOrLoadClip(Name);
			if (clip == null)
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "UpdateAudio - Sound clip {0} not found.", Name);
				return;
			}

			clip.Loop = Loop;
			clip.Volume = Volume;
			switch (Option)
			{
				case TrackOption.Play:
					clip.Play();
					break;
				case TrackOption.Pause:
					clip.Pause();
					break;
				case TrackOption.Stop:
					clip.Stop();
					break;
			}
		}
	}
}
