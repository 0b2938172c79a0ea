/*
 * Unity component base that routes the engine's lifecycle callbacks to overridable Do methods. It
 * registers itself with GameController before DoAwake and unregisters after DoDestroy. While
 * Enabled is false it skips DoUpdate and DoMouseUp; this is its own flag, separate from the
 * component's enabled property. CreateInstance makes a new GameObject named after the component
 * type and adds that component to it.
 */
using UnityEngine;

namespace WELRENIX.Main
{
	public abstract class WelrenixBase : MonoBehaviour, IWelrenixObject
	{
		public static T CreateInstance<T>() where T : Component
		{
			GameObject game = new GameObject (typeof (T).ToString());
			return game.AddComponent<T> ();
		}
		
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}
		
		void Awake()
		{
            GameController.Instance.RegisterObject(this);
			DoAwake();
		}

		void Start()
		{
			DoStart();
		}

		void Update()
		{
			if (Enabled)
			{
				DoUpdate();
			}
		}

		void OnDestroy()
		{
			DoDestroy();
			GameController.Instance.UnregisterObject(this);
		}
		
		void OnMouseUp()
		{
			if (Enabled)
			{
				DoMouseUp();
			}
		}

		protected virtual void DoAwake()
		{
		}

		protected virtual void DoStart()
		{
		}

		protected virtual void DoUpdate()
		{
		}
		
		protected virtual void DoDestroy()
		{
		}

		protected virtual void DoMouseUp()
		{
		}

		private bool m_enabled = true;
	}
}
