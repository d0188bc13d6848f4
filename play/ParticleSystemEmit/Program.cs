using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Play.ParticleSystemEmit
{
    /// <summary>
    /// Does PlayMaker's part for the action ParticleSystemEmit: a GameObject with a ParticleSystem, the
    /// action aimed at it, and its state entered with EmitParticle false and then true.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var target = new GameObject("Particles");
            var particles = target.AddComponent<ParticleSystem>();
            var action = new HutongGames.PlayMaker.Actions.ParticleSystemEmit
            {
                Fsm = new Fsm(),
                gameObject = new FsmOwnerDefault { GameObject = target },
                EmitParticle = new FsmBool()
            };
            foreach (var emit in new[] { false, true })
            {
                action.EmitParticle.Value = emit;
                action.OnEnter();
                Console.WriteLine($"EmitParticle {emit}: emission {(particles.enableEmission ? "on" : "off")}");
            }
        }
    }
}
