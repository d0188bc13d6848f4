using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// This action switches the Particle System's emission on or off according to the bool, without overriding its other parameters.
	/// </summary>
	[ActionCategory("Shuriken")]
	[Tooltip("Emits a Particle(s) without overriding the Particle Systems parameters.")]
	public class ParticleSystemEmit : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(ParticleSystem))]
		[Tooltip("The GameObject with the particleSystem to play")]
		public FsmOwnerDefault gameObject;

		[Tooltip("Emit Count")]
		public FsmBool EmitParticle;

		private ParticleSystem _ps;

		public override void Reset()
		{
			// EmitParticle is not cleared by Reset and keeps its value.
			gameObject = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			// The action stops here without calling Finish when no owner target or ParticleSystem
			// is found, so the state stays unfinished.
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null)
				return;

			_ps = go.GetComponent<ParticleSystem>();
			if (_ps == null)
				return;

			// Only the emission flag changes; particles already alive keep running and other
			// settings are left as they are.
			if (EmitParticle.Value == true)
			{
				_ps.enableEmission = true;
			}
			else if (EmitParticle.Value == false)
			{
				_ps.enableEmission = false;
			}

			Finish();
		}
	}
}
