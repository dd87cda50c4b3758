using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "credits": loaded at the end of the game. The credits list built from the credits text
	/// (a section a department, a subsection a role, a line a name) scrolls up through its viewport
	/// with the credits' music, then the main menu loads.
	/// </summary>
	public static class CreditsScene
	{
		public const string Name = "credits";

		/// <summary>Units a second the list scrolls.</summary>
		public const float ScrollSpeed = 200f;

		/// <summary>
		/// Each Fields.Set names a component's field by string, so renaming that field is not
		/// caught at compile time.
		/// </summary>
		public static void Build(Scene scene)
		{
			GameObject canvas = MenuParts.Rect("CreditsCanvas", null, 0f, 0f, 1920f, 1080f);
			canvas.AddComponent<Canvas>();
			CanvasGroup mainGroup = canvas.AddComponent<CanvasGroup>();

			GameObject viewport = MenuParts.Rect("Viewport", canvas.transform, 0f, 0f, 1920f, 1080f);
			GameObject content = MenuParts.Rect("Content", viewport.transform, 0f, 0f, 800f, 1600f);
			RectTransform contentRect = (RectTransform)content.transform;
			// With the pivot at the top centre, the content's position is its top edge, and a
			// change of height moves only its bottom.
			contentRect.pivot = new Vector2(0.5f, 1f);
			CanvasGroup contentGroup = content.AddComponent<CanvasGroup>();
			// The list starts fully transparent; contentGroup, handed to Credits below, is what
			// can show it.
			contentGroup.alpha = 0f;

			CreditListLoader loader = canvas.AddComponent<CreditListLoader>();
			Fields.Set(loader, "credits", CreditsContent.Asset());
			Fields.Set(loader, "creditSectionPrefab", SectionPrefab());
			Fields.Set(loader, "sectionContainer", contentRect);

			// A root object of its own, not under the canvas; Credits gets both it and its source.
			GameObject audioContainer = new GameObject("CreditsAudio");
			AudioSource audioSource = audioContainer.AddComponent<AudioSource>();
			audioSource.clip = EngineHost.CreateAudioClip("Credits", 60f);

			Credits credits = canvas.AddComponent<Credits>();
			Fields.Set(credits, "content", contentRect);
			Fields.Set(credits, "contentGroup", contentGroup);
			Fields.Set(credits, "viewport", (RectTransform)viewport.transform);
			Fields.Set(credits, "mainCanvasGroup", mainGroup);
			// At 200 units a second the list crosses one 1080-unit viewport height in 5.4 s.
			Fields.Set(credits, "scrollSpeed", ScrollSpeed);
			Fields.Set(credits, "cleanupWhitelist", new List<string>());
			Fields.Set(credits, "cleanupBlackList", new List<string>());
			Fields.Set(credits, "audioContainer", audioContainer);
			Fields.Set(credits, "audioSource", audioSource);
			Fields.Set(credits, "mixer", AudioContent.MainMixer);
			Fields.Set(credits, "musicParam", AudioContent.MusicVolume);
			Fields.Set(credits, "sfxParam", AudioContent.SfxVolume);
			Fields.Set(credits, "ambienceParam", AudioContent.AmbienceVolume);
		}

		/// <summary>A department's section: its label, and the role subsection it makes for each role.</summary>
		private static GameObject SectionPrefab()
		{
			// Role and Name are parentless templates held by the components, so neither is a child
			// of the section or of Names.
			GameObject role = Prefab("Role", null);
			TextMeshProUGUI position = Prefab("Position", role.transform).AddComponent<TextMeshProUGUI>();
			GameObject names = Prefab("Names", role.transform);
			GameObject name = Prefab("Name", null);
			name.AddComponent<TextMeshProUGUI>();
			CreditGUISubsection subsection = role.AddComponent<CreditGUISubsection>();
			Fields.Set(subsection, "creditorContainer", (RectTransform)names.transform);
			Fields.Set(subsection, "creditorTemplate", name);
			Fields.Set(subsection, "positionLabel", position);

			GameObject section = Prefab("Section", null);
			TextMeshProUGUI department = Prefab("Department", section.transform).AddComponent<TextMeshProUGUI>();
			CreditGUISection gui = section.AddComponent<CreditGUISection>();
			Fields.Set(gui, "departmentLabel", department);
			Fields.Set(gui, "roleContainerPrefab", role);
			return section;
		}

		private static GameObject Prefab(string name, Transform parent)
		{
			GameObject prefab = EngineHost.CreatePrefab(name);
			prefab.AddComponent<RectTransform>();
			if (parent != null)
			{
				prefab.transform.SetParent(parent, false);
			}

			return prefab;
		}
	}
}
