/*
 * Plays this object's AudioSource once at Start if the referenced quest resolves to true;
 * otherwise the source stays silent.
 */
using UnityEngine;

using Quests;

[RequireComponent(typeof(AudioSource))]
public class PlayAudioIfQuest : MonoBehaviour
{
    [SerializeField] private QuestReference questReference;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    
    public void Start()
    {
        if (QuestManager.Resolve(questReference))
        {
            audioSource.Play();
        }
    }
}
