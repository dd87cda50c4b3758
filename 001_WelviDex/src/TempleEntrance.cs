/*
 * On load, sets the emission of each listed glow material to glowColor when the quest reference
 * holds. Quest-action references are checked with IsQuest, and graph-action references with IsOn.
 */
using UnityEngine;


	/// <summary>
	/// This script checks the quest state when loaded and turns on the specified
	/// glow materials. 
	/// </summary>
	public class TempleEntrance : MonoBehaviour
	{
		[SerializeField] private Quests.QuestReference questReference;
		[SerializeField] private RendererMaterial[] glowMaterials;
		
		[SerializeField, ColorUsage(false, true)] private Color glowColor = Color.white;

		void Awake()
		{
			Quests.QuestReference.QuestMode mode = questReference.Mode;

			// Any other mode leaves the materials untouched.
			if (mode == Quests.QuestReference.QuestMode.QuestAction)
			{
				if (Quests.QuestManager.IsQuest(questReference))
				{
					ApplyEmission();
				}			
			}
			else if (mode == Quests.QuestReference.QuestMode.GraphAction)
			{
				if (Quests.QuestManager.IsOn(questReference))
				{
					ApplyEmission();
				}		
			}
		}

		void ApplyEmission()
		{
			foreach (RendererMaterial renderMat in this.glowMaterials)
			{
				var instanceMat = renderMat.GetMaterial();

				// Entries without a material instance are skipped.
				if (instanceMat != null)
				{
					instanceMat.SetEmission(this.glowColor);
				}
			}
		}
	}
