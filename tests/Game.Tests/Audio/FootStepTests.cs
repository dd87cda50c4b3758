using Host;
using System.Linq;
using DarkTonic.MasterAudio;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Audio
{
	public class FootStepTests
	{
		[Fact]
		public void StepsSoundOfTheSurfaceBelowAtWalkingAndRunningPace()
		{
			PlayerRig.Fresh("stepGrass");
			GameObject stepGrass = EngineHost.CreatePrefab("stepGrass");
			global::Player player = null;
			GameObject model = null;
			Transform rightFoot = null;
			Engine.Build(() =>
			{
				GameObject ground = PlayerRig.Ground(Vector3.zero, new Vector3(200f, 1f, 200f));
				Engine.Set(ground.AddComponent<Surface>(), "surfaceType", SurfaceType.Grass);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
				NpcRig.Sounds("step_grass");
				WaterTrigger water = player.gameObject.AddComponent<WaterTrigger>();
				foreach (string effect in new[] { "playerWaterParticles", "playerSplashParticles", "playerJumpParticles", "playerFoamParticles", "playerFlightParticles" })
				{
					GameObject particles = EngineHost.CreatePrefab(effect);
					particles.AddComponent<ParticleSystem>();
					Engine.Set(water, effect, particles);
				}

				Engine.Set(water, "flyCloseToWaterSounds", player.gameObject.AddComponent<AudioSource>());
				model = player.HumanFormSet.ModelReference;
				FootSteps steps = model.GetComponent<FootSteps>();
				rightFoot = new GameObject("RightFoot").transform;
				rightFoot.SetParent(model.transform, false);
				steps.rightFoot = rightFoot;
				steps.leftFoot = rightFoot;
				Engine.Set(steps, "stepGrass", stepGrass);
			});
			EngineHost.Step();
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			ObjectPoolRuntimeEntry dust = ObjectPool.Instance.Entries["stepGrass"];

			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			pad.Hold(InputControlType.LeftStickUp, 0.3f);
			Engine.Run(1f);
			// The walk cycle's events: a run step is not taken at walking pace.
			model.SendMessage("RightStep");
			Assert.Empty(MasterAudioHost.PlayedSounds);
			model.SendMessage("RightWalkStep");
			Assert.Single(MasterAudioHost.PlayedSounds, s => s == "step_grass");
			Assert.Equal(1, dust.UnpooledCount);
			Assert.Equal(rightFoot.position, dust.UnpooledObjects[0].transform.position);
			// A second event within a tenth of a second is not another step.
			model.SendMessage("RightWalkStep");
			Assert.Single(MasterAudioHost.PlayedSounds, s => s == "step_grass");

			pad.Hold(InputControlType.LeftStickUp, 1f);
			Engine.Run(1.5f);
			model.SendMessage("LeftWalkStep");
			Assert.Single(MasterAudioHost.PlayedSounds, s => s == "step_grass");
			model.SendMessage("LeftStep");
			Assert.Equal(2, MasterAudioHost.PlayedSounds.Count(s => s == "step_grass"));
		}
	}
}
