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

				// Walking back, away from the cave's exit.
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				pad.Hold(InputControlType.LeftStickDown, 0.3f);
				Engine.Run(1f);
				// The walk cycle's events: a run step is not taken at walking pace.
				model.SendMessage("RightStep");
				Assert.Equal(0, Steps());
				model.SendMessage("RightWalkStep");
				Assert.Equal(1, Steps());
				Assert.Equal(1, dust.UnpooledCount);
				Assert.Equal(rightFoot.position, dust.UnpooledObjects[0].transform.position);
				// A second event within a tenth of a second is not another step.
				model.SendMessage("RightWalkStep");
				Assert.Equal(1, Steps());

				pad.Hold(InputControlType.LeftStickDown, 1f);
				Engine.Run(1.5f);
				model.SendMessage("LeftWalkStep");
				Assert.Equal(1, Steps());
				model.SendMessage("LeftStep");
				Assert.Equal(2, Steps());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		private static int Steps()
		{
			return MasterAudioHost.PlayedSounds.Count(s => s == "step_grass");
		}
	}
}
