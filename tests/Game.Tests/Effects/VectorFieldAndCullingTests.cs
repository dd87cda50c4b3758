using UnityEngine;
using Xunit;

namespace Game.Tests.Effects
{
	public class VectorFieldAndCullingTests
	{
		private static ParticleSystem Particles(params Vector3[] positions)
		{
			ParticleSystem particles = new GameObject("Motes").AddComponent<ParticleSystem>();
			// Room for 10 particles. Velocity reads a buffer of this size.
			particles.maxParticles = 10;
			ParticleSystem.Particle[] buffer = new ParticleSystem.Particle[positions.Length];
			for (int i = 0; i < positions.Length; i++)
			{
				buffer[i].position = positions[i];
				// A z velocity of 7 marks a particle that the field has not touched.
				buffer[i].velocity = new Vector3(0, 0, 7);
				buffer[i].remainingLifetime = 100f;
				buffer[i].startLifetime = 100f;
			}

			particles.SetParticles(buffer, buffer.Length);
			return particles;
		}

		private static Vector3 Velocity(ParticleSystem particles, int index)
		{
			ParticleSystem.Particle[] buffer = new ParticleSystem.Particle[particles.maxParticles];
			particles.GetParticles(buffer);
			return buffer[index].velocity;
		}

		private static VectorField Field(GameObject go)
		{
			VectorField field = go.AddComponent<VectorField>();
			// A 10-unit cube of 1-unit cells, centred on the field's position, so its half-extent
			// is 5.
			field.size = new Vector3(10, 10, 10);
			field.resolution = Vector3.one;
			return field;
		}

		[Fact]
		public void AnAttractorPullsTheFieldAndTheFieldSetsTheVelocityOfTheParticlesInIt()
		{
			Engine.Fresh();
			ParticleSystem particles = null;
			// Away from the world origin, so a cell is read from the field's own position.
			Vector3 at = new Vector3(100, 0, 100);
			Engine.Build(() =>
			{
				VectorField field = Field(new GameObject("Field"));
				field.transform.position = at;
				VectorFieldAttractor attractor = new GameObject("Attractor").AddComponent<VectorFieldAttractor>();
				// The attractor is one cell along +x from particle 0's cell, so that cell gets
				// (1,0,0).
				attractor.transform.position = at + new Vector3(3.5f, 0.5f, 0.5f);
				attractor.field = field;
				// Particle 0 is beside the attractor, 1 is on the field's far side, 2 is far
				// outside, and 3 is at x 7, beyond the half-extent of 5.
				particles = Particles(at + new Vector3(2.5f, 0.5f, 0.5f), at + new Vector3(-4.5f, 0.5f, 0.5f), at + new Vector3(30, 0, 0), at + new Vector3(7, 0.5f, 0.5f));
				VectorFieldParticleModifier modifier = particles.gameObject.AddComponent<VectorFieldParticleModifier>();
				modifier.field = field;
				modifier.applicationMethod = VectorFieldParticleModifier.Application.Absolute;
			});
			// Two frames let the attractor write the field before the modifier reads it.
			EngineHost.Step(2);

			Assert.Equal(new Vector3(1, 0, 0), Velocity(particles, 0));
			// In the field but out of the attractor's reach: the field's still air.
			Assert.Equal(Vector3.zero, Velocity(particles, 1));
			// Outside the field: untouched.
			Assert.Equal(new Vector3(0, 0, 7), Velocity(particles, 2));
			// Past the field's half-extent, though within its full size of the centre: untouched too.
			Assert.Equal(new Vector3(0, 0, 7), Velocity(particles, 3));
		}

		[Fact]
		public void TheFieldRelaxesTowardsItsPullAndAddsToTheParticlesVelocity()
		{
			Engine.Fresh();
			ParticleSystem particles = null;
			VectorField field = null;
			Engine.Build(() =>
			{
				GameObject go = new GameObject("Field");
				field = Field(go);
				field.initialVelocity = new Vector3(10, 0, 0);
				VectorFieldTimeAffector relax = go.AddComponent<VectorFieldTimeAffector>();
				relax.pullTowards = Vector3.up;
				// The field starts at (10,0,0) and relaxes towards up at speed 5. After 2 s every
				// point is within 0.01 of up.
				relax.speed = 5f;
				particles = Particles(new Vector3(0.5f, 0.5f, 0.5f));
				VectorFieldParticleModifier modifier = particles.gameObject.AddComponent<VectorFieldParticleModifier>();
				modifier.field = field;
				// Additive keeps the particle's own z of 7 and adds the field on top, so x and y
				// gain from it.
				modifier.applicationMethod = VectorFieldParticleModifier.Application.Additive;
			});
			Engine.Run(2f);

			Assert.All(field.Points, p => Assert.True(Vector3.Distance(p.Velocity, Vector3.up) < 0.01f));
			Vector3 velocity = Velocity(particles, 0);
			Assert.Equal(7f, velocity.z, 3);
			Assert.True(velocity.x > 1f && velocity.y > 0.5f);
		}

		[Fact]
		public void RenderersAreCulledInsideTheTriggerAndParticlesBeyondTheirRangeFromTheCamera()
		{
			Engine.Fresh();
			Player player = null;
			MeshRenderer hidden = null;
			MeshRenderer motes = null;
			CameraController camera = null;
			Engine.Build(() =>
			{
				hidden = new GameObject("Village").AddComponent<MeshRenderer>();
				NpcRig.TriggerBox<BulkCullerTrigger>("Cave", new Vector3(5, 0, 0), new Vector3(4, 4, 4)).AddRenderer(hidden);
				GameObject dust = new GameObject("Dust");
				dust.AddComponent<ParticleSystem>();
				motes = dust.AddComponent<MeshRenderer>();
				// Particles are culled beyond 20 from the camera. Moving the camera to z 30 puts
				// them past it.
				Engine.Set(dust.AddComponent<RangeCullParticles>(), "particleRange", 20f);
				player = NpcRig.Player(Vector3.zero);
				camera = NpcRig.Camera(player.transform);
			});
			EngineHost.Step();
			Assert.True(motes.enabled);

			// Walk moves by an offset: into the box at x 5, then back to the origin.
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.False(hidden.enabled);
			NpcRig.Walk(player, new Vector3(-5, 0, 0));
			Assert.True(hidden.enabled);

			camera.Position = new Vector3(0, 0, 30);
			EngineHost.Step();
			Assert.False(motes.enabled);
		}
	}
}
