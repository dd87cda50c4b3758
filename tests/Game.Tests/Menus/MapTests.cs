using System.Linq;
using Host;
using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Menus
{
	public class MapTests
	{
		/// <summary>The host's areas (the main menu resets the world to them).</summary>
		private static Area Center
		{
			get { return AreaContent.Areas[0]; }
		}

		private static Area North
		{
			get { return AreaContent.Areas[1]; }
		}

		private static void Level()
		{
			// A Center area volume three units ahead of the spawn, ten wide, so holding W walks
			// into it; "area" is set on the private field.
			Engine.Set(IntroCaveScene.TriggerVolume(null, "Center", MenusRig.AheadOfSpawn(3f), new Vector3(10f, 4f, 2f)).AddComponent<AreaRepresentation>(), "area", Center);
		}

		private static Color Piece(Area area)
		{
			return GameObject.Find("Piece " + area.Name).GetComponent<Image>().color;
		}

		[Fact]
		public void TheMapOpensWithTheDiscoveredAreasAndThePlayersMarker()
		{
			using (MenusRig.StartSession(Level))
			{
				EngineHost.HoldKey(KeyCode.W);
				// Entering the volume unlocks Center; North is never entered, so its piece stays
				// clear.
				Engine.RunUntil(() => World.IsUnlocked(Center), 3f, "the center discovered");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.Run(0.5f);
				MenusRig.Press(KeyCode.Tab);
				// Read once the map is open and time is stopped, so the player cannot move before
				// the marker is compared.
				Vector3 player = global::Player.Instance.transform.position;
				Assert.Equal(0f, Time.timeScale);
				Assert.True(MenusRig.Screen("MapScreen").IsShowing);
				Assert.Equal(Color.white, Piece(Center));
				Assert.Equal(Color.clear, Piece(North));
				Assert.Equal("The Center", GameObject.Find("MapAreaName").GetComponent<TMPro.TextMeshProUGUI>().text);
				RectTransform marker = (RectTransform)GameObject.Find("PlayerMarker").transform;
				// The marker maps world x and z straight to map units, one to one.
				Assert.Equal(new Vector2(player.x, player.z), marker.anchoredPosition);
				// The map glides to the player's marker.
				Engine.Run(1f);
				// After a second the content is offset by minus the marker, putting the marker at
				// the centre.
				Assert.Equal(-marker.anchoredPosition, (Vector2)GameObject.Find("MapContent").transform.localPosition);

				// Moving scrolls the map; Back closes it and the game goes on.
				EngineHost.HoldKey(KeyCode.D);
				Engine.Run(0.5f);
				EngineHost.ReleaseKey(KeyCode.D);
				// Holding D moves the content further left than the centred offset.
				Assert.True(GameObject.Find("MapContent").transform.localPosition.x < -marker.anchoredPosition.x);
				// Moving scrolls the map without changing the selection.
				Assert.Equal("MapBack", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("MapScreen").IsHidden);
				Assert.Equal(1f, Time.timeScale);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		/// <summary>The compass strip's heading letters by their text.</summary>
		private static TextMeshProUGUI[] Letters()
		{
			return GameObject.Find("Headings").GetComponentsInChildren<TextMeshProUGUI>();
		}

		[Fact]
		public void TheCompassTurnsWithTheCamera()
		{
			using (MenusRig.StartSession())
			{
				Transform camera = Camera.main.transform;
				Assert.Equal(new[] { "N", "E", "S", "W" }, Letters().Select(l => l.text));
				// North's slot is read before turning, to find which letter moves into it.
				float north = Letters().Single(l => l.text == "N").rectTransform.anchoredPosition.x;

				// The pad's right stick turns the camera right, to the east.
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				pad.Hold(InputControlType.RightStickRight);
				// eulerAngles.y runs from 0 to 360, so the upper bound rules out a turn the other
				// way that wraps past 360.
				Engine.RunUntil(() => camera.eulerAngles.y > 85f && camera.eulerAngles.y < 180f, 10f, "the camera turned east");
				pad.Release(InputControlType.RightStickRight);
				Engine.Run(2f);
				float yaw = camera.eulerAngles.y;

				TextMeshProUGUI ahead = Letters().OrderBy(l => Mathf.Abs(l.rectTransform.anchoredPosition.x - north)).First();
				Assert.Equal("E", ahead.text);
				// DeltaAngle brings the pointer's z into -180..180; a yaw of 90 gives z 270, read
				// as -90.
				Assert.Equal(-yaw, Mathf.DeltaAngle(0f, GameObject.Find("Pointer").transform.eulerAngles.z), 0.1f);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
