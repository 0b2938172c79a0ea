// Stand-in for the Unity engine: attributes the game puts on its scripts.
using System;

namespace UnityEngine
{
	/// <summary>AddComponent adds the named components first when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	/// <summary>Inspector metadata only.</summary>
	public sealed class HideInInspector : Attribute
	{
	}
}
