/*
 * Runs an entrance puzzle. When its world piece activates and the puzzle is unsolved, it rearms a
 * trigger that plays an opening cinematic, lights each siphon's beam and waits for the siphons to
 * fire. Completion then rearms the same trigger to open the door and advance the quest. Reset
 * saves the trigger's delay and zeroes it for the cinematic, and AddDoorOpen restores it, so Reset
 * must run before completion. A puzzle already completed only shows the triple beams.
 */
using System;
using Quests;
using UnityEngine;

namespace EastKey
{
	/// <summary>
	/// Groups one siphon's activator with the material, HDR glow colour and beam object that light
	/// up when that activator fires.
	/// </summary>
	[Serializable]
	public struct SiphonConstruct
	{
		[SerializeField] private SiphonActivator activator;
		
		[SerializeField] private RendererMaterial glowMaterial;
		[SerializeField][ColorUsage(false, true, 0f, 8f, 0.125f, 3f)] private Color glowColor;
		
		[SerializeField] private GameObject beam;
		
		public SiphonActivator Activator
		{
			get { return activator; }
		}
		
		public RendererMaterial GlowMaterial
		{
			get { return glowMaterial; }
		}
		
		public Color GlowColor
		{
			get { return glowColor; }
		}
		
		public GameObject Beam
		{
			get { return beam; }
		}
	}
	
	public class EasternKeyEntrancePuzzle : Puzzle, IActivateWorldReceiver, IInactivateWorldReceiver
	{
		#region Fields

		[SerializeField] private Trigger trigger;
		[SerializeField] private CinemaPlayer openingCinematic;
		
		[SerializeField] private SiphonConstruct[] siphons;
		
		[SerializeField] private Door door;
		
		[SerializeField] private Lightbeam mainLightBeam;
		[SerializeField] private GameObject triBeams;

		/// <summary>
		/// Holds the trigger's own delay while it is zeroed for the cinematic.
		/// </summary>
		private float triggerDelay;
		
		#endregion
		
		protected override void Start()
		{
			base.Start();
		}
		
		#region IActivateWorldReceiver, IInactivateWorldReceiver

		public void Activate(WorldPiece piece)
		{
			if(!Completed)
				Reset();
			else
				triBeams.SetActive(true);
		}

		public void Inactivate(WorldPiece piece)
		{
		}

		#endregion

		private void Reset()
		{
			mainLightBeam.gameObject.SetActive(false);
			
			trigger.Reset();
			
			triggerDelay = trigger.onTriggerDelay;
			trigger.onTriggerDelay = 0f;
			
			// Clearing listeners first keeps a repeated Reset from stacking several cinematic
			// handlers.
			trigger.OnTrigger.RemoveAllListeners();
			trigger.OnTrigger.AddListener(ShowOpeningCinematic);
			
			mainLightBeam.gameObject.SetActive(true);
		}
		
		private void ShowOpeningCinematic(TriggerEventArgs args)
		{
			openingCinematic.Sequence.RunningTime = 0f;
			openingCinematic.PlaySequence();
			
			foreach(SiphonConstruct siphon in siphons)
			{
				// A copy made on each pass, so each handler lights its own siphon rather than
				// reading a shared loop variable.
				SiphonConstruct localSiphon = siphon;

				siphon.Activator.SetBeamActive(true);
				Action<SiphonActivator> activated = activator => ActivateSiphon(localSiphon);
				
				siphon.Activator.OnActivated += activated;
			}
				
			mainLightBeam.gameObject.SetActive(false);
			
			// OnCompletion is raised from Complete and will then rearm the trigger for the door.
			OnCompletion.AddListener(AddDoorOpen);
		}
		
		private void ActivateSiphon(SiphonConstruct siphon)
		{
			Material mat = siphon.GlowMaterial.GetMaterial();
			
			if(mat != null)
				mat.SetEmission(siphon.GlowColor);
			
			siphon.Beam.SetActive(true);
			
			Action<SiphonActivator> localActivated = activator => ActivateSiphon(siphon);
			siphon.Activator.OnActivated -= localActivated;
		}
		
		private void AddDoorOpen()
		{
			trigger.onTriggerDelay = triggerDelay;
			trigger.UseCameraLocation = true;
			
			// Drops the earlier handlers so the next firing only opens the door.
			trigger.OnTrigger.RemoveAllListeners();
			
			trigger.Reset();
			trigger.MakeAvailable();
			
			mainLightBeam.gameObject.SetActive(true);
			mainLightBeam.Fade(0.15f, 0.25f);
			
			trigger.OnTrigger.AddListener(e =>
			{
				door.Open();
			
				// Only the GraphAction and QuestAction modes advance the quest; any other mode opens the
				// door alone.
				if(QuestReference.Mode == QuestReference.QuestMode.GraphAction)
					QuestManager.Continue(QuestReference);
				else if(QuestReference.Mode == QuestReference.QuestMode.QuestAction)
					QuestManager.SetQuest(QuestReference);
				
				mainLightBeam.Fade(0f, 0.25f);
			});
		}
		
		private bool HasCompletedQuest()
		{
			// Reads quest state the same way the door listener writes it, and reports false for
			// modes other than the two action modes.
			if(QuestReference.Mode == QuestReference.QuestMode.GraphAction)
				return QuestManager.IsOn(QuestReference);
			else if(QuestReference.Mode == QuestReference.QuestMode.QuestAction)
				return QuestManager.IsQuest(QuestReference);

			return false;
		}

		protected override void Complete()
		{
			// Marks the puzzle solved, so a later world activation shows the triple beams instead
			// of resetting.
			base.Completed = true;
			
			OnCompletion.Invoke();
		}
	}
}
