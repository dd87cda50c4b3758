/*
 * At start, makes the slider unavailable whenever QuestManager.Resolve returns true for the
 * referenced quest.
 */
using Quests;
using UnityEngine;

public class SliderQuestDisabler : MonoBehaviour
{
    [SerializeField]
    private BaseSlider slider;

    [SerializeField]
    private QuestReference questReference;

    private void Start()
    {
        if (QuestManager.Resolve(questReference))
        {
            slider.MakeUnavailable();
        }
    }
}
