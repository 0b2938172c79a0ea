/*
 * Keeps one shared registry from each animation's ID to the IAnimation registered under it, so
 * other code can look animations up by ID. Adding under an ID that is already taken replaces the
 * entry and logs it. Removal drops an entry only while it still holds the same object. Looking up
 * an unknown ID logs an error and returns null.
 */
using System.Collections.Generic;

namespace WELRENIX.Animation
{
	public class AnimationManager
	{
		public static AnimationManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		public void AddAnimation(IAnimation animation)
		{
			if (m_animations.ContainsKey(animation.ID))
			{
				m_animations[animation.ID] = animation;
				Debugger.LogFormat(Debugger.Severity.Normal, "Animation object with id {0} already exists. Replacing existing entry.", animation.ID);
			}
			else
			{
				m_animations.Add(animation.ID, animation);
			}
		}

		public void RemoveAnimation(IAnimation animation)
		{
			// An object replaced under its ID leaves the newer entry in place.
			if (m_animations.ContainsKey(animation.ID) && m_animations[animation.ID] == animation)
			{
				m_animations.Remove(animation.ID);
			}
		}

		public IAnimation GetAnimation(string id)
		{
			if (m_animations.ContainsKey(id))
			{
				return m_animations[id];
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Error, "An animation with id {0} does not exist.", id);
				return null;
			}
		}

		private Dictionary<string, IAnimation> m_animations = new Dictionary<string, IAnimation>();

		private static readonly AnimationManager m_instance = new AnimationManager();
	}
}
