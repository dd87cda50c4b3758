using Quests;
using UnityEngine;


	/// <summary>
	/// Small class to listen to npc actions and start the tutorial on finish.
	/// </summary>
	public class StartFlightTutorial : MonoBehaviour
	{
		[SerializeField] private AbstractNPC medvin;
		[SerializeField] private Tutorial.TutorialPart part;
		[SerializeField] private QuestReference tutorialQuest;

		private void Awake()
		{
			if (medvin != null && !QuestManager.Resolve(this.tutorialQuest))
			{
				medvin.OnFinishedSpeaking += OnFinishedSpeaking;
			}
		}

		private void OnFinishedSpeaking(AbstractNPC abstractNpc)
		{
			Singleton<Tutorial>.Instance.StartObjective(this.part);
			medvin.OnFinishedSpeaking -= OnFinishedSpeaking;
		}
	}
