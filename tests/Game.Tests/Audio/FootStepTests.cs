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
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				SaveRun.Choose("NewGame");
				MenusRig.PastIntro();
				global::Player player = global::Player.Instance;
				GameObject model = player.HumanFormSet.ModelReference;
				Transform rightFoot = model.GetComponent<FootSteps>().rightFoot;
				// The cave's floor is grass.
				Engine.Set(GameObject.Find("Floor").AddComponent<Surface>(), "surfaceType", SurfaceType.Grass);
				ObjectPoolRuntimeEntry dust = ObjectPool.Instance.Entries["stepGrass"];

				// Walking back, away from the cave's exit. The walk cycle's events: a run step is not
				// taken at walking pace.
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				AtPace(pad, 0.3f, model, "RightStep", "RightWalkStep", 1);
				Assert.Equal(1, dust.UnpooledCount);
				Assert.Equal(rightFoot.position, dust.UnpooledObjects[0].transform.position);
				// A second event within a tenth of a second is not another step.
				model.SendMessage("RightWalkStep");
				Assert.Equal(1, Steps());

				AtPace(pad, 1f, model, "LeftWalkStep", "LeftStep", 2);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		/// <summary>
		/// Holds the stick at <paramref name="stick"/>, then sends the step event of the other pace
		/// (no step) and that of this one (the <paramref name="steps"/>th step).
		/// </summary>
		private static void AtPace(HostPadDevice pad, float stick, GameObject model, string otherPace, string step, int steps)
		{
			pad.Hold(InputControlType.LeftStickDown, stick);
			Engine.Run(1.5f);
			model.SendMessage(otherPace);
			Assert.Equal(steps - 1, Steps());
			model.SendMessage(step);
			Assert.Equal(steps, Steps());
		}

		private static int Steps()
		{
			return MasterAudioHost.PlayedSounds.Count(s => s == "step_grass");
		}
	}
}
