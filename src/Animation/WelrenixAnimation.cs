/*
 * Base component for objects that play named coroutine animations. Subclasses register coroutine
 * factories by name with AddFunction, and Play runs the named one as a coroutine. When that
 * coroutine ends, or when the name is unknown, an AnimationCompletedEvent with the object's ID and
 * the requested name is posted immediately. On awake the object registers itself with
 * AnimationManager, and on destroy it removes itself.
 */
using WELRENIX.EventSystem;
using WELRENIX.Main;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace WELRENIX.Animation
{
	public abstract class WelrenixAnimation : WelrenixBase, IAnimation
	{
		public string ObjectID;
		public abstract void Stop();

		public string ID
		{
			get
			{
				return ObjectID;
			}
		}

		public List<string> FunctionNames
		{
			get
			{
				return AnimationFunctions.Keys.ToList();
			}
		}

		protected override void DoStart()
		{
			base.DoStart();
		}

		public void Play(string animationToPlay)
		{
			StartCoroutine(PlayAndReturn(animationToPlay));
		}

		IEnumerator PlayAndReturn(string animationToPlay)
		{
			if (AnimationFunctions.ContainsKey(animationToPlay))
			{
				yield return StartCoroutine(AnimationFunctions[animationToPlay]());
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Error, "WelrenixAnimation object {0} does not contain animation {1}.", ID, animationToPlay);
			}

            EventManager.Instance.PostImmediately(new AnimationCompletedEvent(ObjectID, animationToPlay));
		}

		protected override void DoAwake()
		{
			AnimationManager.Instance.AddAnimation(this);
		}

		protected override void DoDestroy()
		{
			AnimationManager.Instance.RemoveAnimation(this);
		}
		
		protected void AddFunction(string name, AnimationFunction function)
		{
			// Dictionary.Add throws if a function is already registered under this name.
			AnimationFunctions.Add(name, function);
		}

		private Dictionary<string, AnimationFunction> AnimationFunctions = new Dictionary<string, AnimationFunction>();

		protected delegate IEnumerator AnimationFunction();
	}
}
