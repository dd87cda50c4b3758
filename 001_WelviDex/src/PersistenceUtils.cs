/*
 * Decides whether saving is allowed right now, based on the loading screen, the session, the
 * active scene, the tutorial and the meet-fox quests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Quests;

public static class PersistenceUtils
{
    public static bool CanCurrentlySave()
    {
        bool canSave = !LoadingScreen.IsOnLoadingScreen
            && Game.SessionStarted
            && SaveableInLevel(SceneManager.GetActiveScene().name)
            && Tutorial.IsFinished();
        // The quest lookups run only after every other check has passed.
        if (canSave)
        {
            canSave = !IsOnAnyMeetFoxQuest();
        }


        return canSave;
    }

    public static bool SaveableInLevel(string level)
    {
        // Names are compared exactly and case-sensitively; any scene not listed, including unknown
        // names, counts as saveable.
        if (level == "loadingScreen" 
            || level == "IntroCave" 
            || level == "VoidCorridor" 
            || level == "voidPrison" 
            || level == "voidRealm" 
            || level == "mainmenu" 
            || level == "cleanup" 
            || level == "credits" 
            || level == "splashScreen" 
            || level == "preload" 
            || level == "gameBootstrap")
            return false;
        else
            return true;
    }

    public static bool IsOnAnyMeetFoxQuest()
    {
        return QuestManager.IsOn("Northern Zone", "nMeetFox") || QuestManager.IsOn("Western Zone", "wMeetFox") || QuestManager.IsOn("Eastern Zone", "eMeetFox");
    }
}
