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
			// An unknown clip is logged by the SoundManager.
			ISoundClip clip = SoundManager.Instance.GetOrLoadClip(Name);
			if (clip == null)
				return;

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
