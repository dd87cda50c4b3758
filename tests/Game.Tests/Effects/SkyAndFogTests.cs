using Host;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

namespace Game.Tests.Effects
{
	public class SkyAndFogTests
	{
		private static TextureMappedFogSetting Flat(Color color)
		{
			TextureMappedFogSetting setting = ScriptableObject.CreateInstance<TextureMappedFogSetting>();
			Engine.Set(setting, "ambientLightMode", TextureMappedFog.AmbientLightMode.Flat);
			Engine.Set(setting, "flatColor", color);
			return setting;
		}

		private static TextureMappedFogSetting Trilight(Color sky, Color equator, Color ground)
		{
			TextureMappedFogSetting setting = ScriptableObject.CreateInstance<TextureMappedFogSetting>();
			Engine.Set(setting, "ambientLightMode", TextureMappedFog.AmbientLightMode.Trilight);
			Engine.Set(setting, "trilightColors", new TriColor(sky, equator, ground));
			// skyIntensity scales only the sky colour, giving blue * 0.5. Equator and ground pass
			// through as given.
			Engine.Set(setting, "skyIntensity", 0.5f);
			return setting;
		}

		[Fact]
		public void TheAmbientLightFollowsTheFogSettingAndASceneCanOverrideAndClearIt()
		{
			PlayerRig.Fresh();
			TextureMappedFogSetting cave = Trilight(Color.blue, Color.green, Color.red);
			Engine.Build(() => PlayerPrefab.BuildCamera(PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f)).transform));
			EngineHost.Step();
			// The camera's own setting: a flat ambient light.
			Assert.Equal(AmbientMode.Flat, RenderSettings.ambientMode);
			Color outside = RenderSettings.ambientSkyColor;

			// A cave scene sets its own fog.
			GameObject cavePiece = null;
			Engine.Build(() =>
			{
				cavePiece = new GameObject("CaveFog");
				Engine.Set(cavePiece.AddComponent<SetTextureMappedFog>(), "fogSetting", cave);
			});
			// Two frames are given for the new setting to reach RenderSettings.
			EngineHost.Step(2);
			Assert.Equal(AmbientMode.Trilight, RenderSettings.ambientMode);
			Assert.Equal(Color.blue * 0.5f, RenderSettings.ambientSkyColor);
			Assert.Equal(Color.green, RenderSettings.ambientEquatorColor);
			Assert.Equal(Color.red, RenderSettings.ambientGroundColor);

			// The next scene clears it again.
			Engine.Build(() => new GameObject("OutsideFog").AddComponent<ClearTextureMappedFog>());
			EngineHost.Step(2);
			Assert.Equal(AmbientMode.Flat, RenderSettings.ambientMode);
			// Clearing brings back the camera's own setting and the same sky colour as before the
			// cave.
			Assert.Equal(outside, RenderSettings.ambientSkyColor);
		}

		[Fact]
		public void TheFogFalloffBlendsToItsNewValueAfterItsDelay()
		{
			Engine.Fresh();
			TextureMappedFogSetting setting = Flat(Color.grey);
			ChangeFog change = null;
			Engine.Build(() =>
			{
				change = new GameObject("FogChange").AddComponent<ChangeFog>();
				Engine.Set(change, "fogSettings", setting);
				Engine.Set(change, "currentValue", 0.8f);
				Engine.Set(change, "newValue", 0.2f);
				Engine.Set(change, "changeSpeed", 1f);
				Engine.Set(change, "changeDelay", 1f);
			});
			Assert.Equal(0.8f, setting.FogFallof);
			// At 0.9 s this is still inside the 1 s delay, so the falloff is unchanged.
			Engine.Run(0.9f);
			Assert.Equal(0.8f, setting.FogFallof);
			// At 1.5 s the change is half a second old, between 0.8 and 0.2. By 2.5 s it has
			// settled at 0.2.
			Engine.Run(0.6f);
			Assert.InRange(setting.FogFallof, 0.4f, 0.6f);
			Engine.Run(1f);
			Assert.Equal(0.2f, setting.FogFallof, 3);

			// Leaving the area turns the change off, and the fog goes back.
			change.gameObject.SetActive(false);
			EngineHost.Step();
			// Disabling restores currentValue, 0.8, within one frame.
			Assert.Equal(0.8f, setting.FogFallof);
		}

		[Fact]
		public void TheSunTakesItsColourAndAngleAndTheSnowItsAmountFromTheMapsUnderTheCameraAndThePlayer()
		{
			PlayerRig.Fresh();
			// A 2x2 world map: west half dawn-coloured and low, east half white and high.
			Texture2D sunMap = new Texture2D(2, 2);
			// Pixel order is the bottom row, then the top row, so column x 0 is dawn and column x
			// 1 is white. Alpha 0 and 1 pick the angles dawn 0° and dusk 90°.
			sunMap.wrapMode = TextureWrapMode.Clamp;
			sunMap.SetPixels(new[] { new Color(1, 0.6f, 0, 0), new Color(1, 1, 1, 1), new Color(1, 0.6f, 0, 0), new Color(1, 1, 1, 1) });
			sunMap.Apply();
			Texture2D winterMap = new Texture2D(2, 2);
			winterMap.wrapMode = TextureWrapMode.Clamp;
			// Black maps to minEmission 10, and white maps to maxEmission 1000.
			winterMap.SetPixels(new[] { Color.black, Color.white, Color.black, Color.white });
			winterMap.Apply();

			CameraController camera = null;
			Light sun = null;
			ParticleSystem snow = null;
			Player player = null;
			Engine.Build(() =>
			{
				player = NpcRig.Player(new Vector3(-25, 0, 0));
				camera = PlayerPrefab.BuildCamera(player.transform);
				sun = new GameObject("Sun").AddComponent<Light>();
				TextureMappedSun mapped = sun.gameObject.AddComponent<TextureMappedSun>();
				mapped.sunTex = sunMap;
				// With worldSize 100, x -25 and x 25 land on the centres of the two columns, so a
				// filtered read returns each pixel exactly.
				mapped.worldSize = 100f;
				mapped.dawn = 0f;
				mapped.dusk = 90f;
				GameObject weather = new GameObject("Snow");
				snow = weather.AddComponent<ParticleSystem>();
				SnowController snowController = weather.AddComponent<SnowController>();
				snowController.winterTex = winterMap;
				snowController.worldSize = 100f;
				snowController.minEmission = 10;
				snowController.maxEmission = 1000;
			});

			// The camera held still where the test puts it.
			camera.enabled = false;
			camera.Position = new Vector3(-25, 0, 0);
			// Two frames let the sun and the snow each read their maps.
			EngineHost.Step(2);
			Assert.Equal(new Color(1, 0.6f, 0, 0), sun.color);
			Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 0), sun.transform.rotation) < 0.1f);
			Assert.Equal(10f, snow.emissionRate);

			// The sun follows the camera and the snow follows the player, so both move. The player
			// goes from -25 to 25 by a 50 offset.
			camera.Position = new Vector3(25, 0, 0);
			NpcRig.Walk(player, new Vector3(50, 0, 0));
			EngineHost.Step(2);
			Assert.Equal(Color.white, sun.color);
			Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, 0), sun.transform.rotation) < 0.1f);
			Assert.Equal(1000f, snow.emissionRate);
		}
	}
}
