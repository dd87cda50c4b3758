using UnityEngine;
using WellFired;
using Xunit;

namespace Game.Tests.Effects
{
	public class LightTests
	{
		[Fact]
		public void AFlickeringLightMovesItsIntensityAndRangeTogetherWithinTheirBounds()
		{
			Engine.Fresh();
			Light light = null;
			Engine.Build(() =>
			{
				GameObject torch = new GameObject("Torch");
				light = torch.AddComponent<Light>();
				LightFlicker flicker = torch.AddComponent<LightFlicker>();
				LightFlicker.ValuePair intensity = new LightFlicker.ValuePair { Minimum = 1f, Maximum = 2f };
				LightFlicker.ValuePair range = new LightFlicker.ValuePair { Minimum = 5f, Maximum = 10f };
				Engine.Set(flicker, "intensity", intensity);
				Engine.Set(flicker, "range", range);
			});

			float lowest = float.MaxValue, highest = float.MinValue;
			for (int i = 0; i < 100; i++)
			{
				EngineHost.Step();
				Assert.InRange(light.intensity, 1f, 2f);
				// Range follows intensity linearly: intensity 1 gives range 5 and 2 gives 10, so
				// 1.5 gives 7.5.
				Assert.Equal((light.intensity - 1f) * 5f + 5f, light.range, 0.001f);
				lowest = Mathf.Min(lowest, light.intensity);
				highest = Mathf.Max(highest, light.intensity);
			}

			// Over 100 frames the intensity must actually move, by more than 0.1.
			Assert.True(highest - lowest > 0.1f);
		}

		[Fact]
		public void ALampLightsUpItsLightAndItsGlowWhenLit()
		{
			Engine.Fresh();
			Light light = null;
			MeshRenderer glass = null;
			LightPoint lamp = null;
			Engine.Build(() =>
			{
				lamp = new GameObject("Lamp").AddComponent<LightPoint>();
				light = lamp.gameObject.AddComponent<Light>();
				light.intensity = 0f;
				glass = new GameObject("Glass").AddComponent<MeshRenderer>();
				glass.sharedMaterials = new[] { new Material((Shader)null) };
				RendererMaterial material = new RendererMaterial();
				Engine.Set(material, "renderer", glass);
				Engine.Set(lamp, "light", light);
				Engine.Set(lamp, "lanternMaterial", material);
				Engine.Set(lamp, "materialColor", Color.yellow);
			});
			// A first frame lets the lamp start from its unlit state.
			EngineHost.Step();

			lamp.Light();
			Engine.Run(0.5f);
			// At 0.5 s the light is partway up. By 1.1 s it has reached 3 and the glass glows
			// yellow.
			Assert.InRange(light.intensity, 1f, 2f);
			Engine.Run(0.6f);
			Assert.Equal(3f, light.intensity, 2);
			Assert.Equal(Color.yellow, glass.materials[0].GetColor("_EmissionColor"));
		}

		[Fact]
		public void ASequenceEventFadesAGroupOfLights()
		{
			Engine.Fresh();
			Light[] lights = new Light[2];
			USSequencer sequence = null;
			Engine.Build(() =>
			{
				FadeLights group = new GameObject("TempleLights").AddComponent<FadeLights>();
				for (int i = 0; i < lights.Length; i++)
				{
					lights[i] = new GameObject("Light" + i).AddComponent<Light>();
					lights[i].transform.SetParent(group.transform, false);
				}

				// The group's intensity is set on both child lights before the sequence starts.
				group.Intensity = 2f;
				USFadeLightsFadeIntensity fade = NpcRig.Event<USFadeLightsFadeIntensity>(0.5f, 1f);
				Engine.Set(fade, "fadeLights", group);
				Engine.Set(fade, "endIntensity", 0f);
				sequence = NpcRig.Sequence("Ending", 3f, fade);
			});
			Assert.All(lights, l => Assert.Equal(2f, l.intensity));

			sequence.Play();
			// At 0.45 s the fade, starting at 0.5, has not begun.
			Engine.Run(0.45f);
			Assert.All(lights, l => Assert.Equal(2f, l.intensity));
			// At 1.05 s the 1 s fade from 2 to 0 is about halfway, near 1.
			Engine.Run(0.6f);
			Assert.All(lights, l => Assert.InRange(l.intensity, 0.5f, 1.5f));
			// At 1.65 s the fade ended at 1.5.
			Engine.Run(0.6f);
			Assert.All(lights, l => Assert.Equal(0f, l.intensity, 2));
		}

		[Fact]
		public void LightsCastShadowsOnlyWhileThePlayerIsInTheirZone()
		{
			Engine.Fresh();
			Light lamp = null;
			Player player = null;
			Engine.Build(() =>
			{
				lamp = new GameObject("Lamp").AddComponent<Light>();
				// Soft shadows to begin with. The zone turns them off while the player is outside,
				// and turns them back on only as Hard.
				lamp.shadows = LightShadows.Soft;
				LightsCastsShadowsTrigger zone = NpcRig.TriggerBox<LightsCastsShadowsTrigger>("Hall", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				zone.AddLight(lamp);
				player = NpcRig.Player(Vector3.zero);
			});
			EngineHost.Step();
			Assert.Equal(LightShadows.None, lamp.shadows);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal(LightShadows.Hard, lamp.shadows);
			// Walk moves by an offset, so this takes the player from x 5 to x 10, outside the
			// 4-unit box around x 5.
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal(LightShadows.None, lamp.shadows);
		}
	}
}
