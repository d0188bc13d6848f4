/*
 * Checks that ParticleSystemEmit applies its EmitParticle flag to the particle system on the FSM's
 * owner each time OnEnter runs.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    public class PlayMakerActionTests
    {
        [Fact]
        public void ParticleSystemEmitSwitchesTheOwnersEmissionOffAndOn()
        {
            using var game = new TestGame();
            var owner = new GameObject("Particles");
            var particles = owner.AddComponent<ParticleSystem>();
            // A default FsmOwnerDefault targets the Fsm's Owner. EmitParticle starts false, so the
            // first OnEnter turns emission off.
            var action = new ParticleSystemEmit { Fsm = new Fsm { Owner = owner }, gameObject = new FsmOwnerDefault(), EmitParticle = new FsmBool() };

            action.OnEnter();
            Assert.False(particles.enableEmission);
            action.EmitParticle.Value = true;
            action.OnEnter();
            Assert.True(particles.enableEmission);
        }
    }
}
