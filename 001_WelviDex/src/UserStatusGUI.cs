/*
 * Fills a user panel from a UserHandle: the name goes into a text field, the id field gets a fixed
 * placeholder, and the avatar texture becomes a new sprite. A private routine builds a friends
 * list by cloning a template entry for each of the local Steam user's immediate friends and
 * labelling it with that friend's persona name.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviDex.Users;

public class UserStatusGUI : MonoBehaviour
{

    [UnityEngine.SerializeField]
    private Text id;

    [UnityEngine.SerializeField]
    private Text displayName;

    [UnityEngine.SerializeField]
    private RectTransform friendsList;

    [UnityEngine.SerializeField]
    private GameObject friendsListEntryTemplate;

    [UnityEngine.SerializeField]
    private Image avatar;

    // Use this for initialization
    public void Start()
    {
        
    }

    public void DisplayUser(UserHandle userHandle)
    {
        id.text = "---";
        displayName.text = userHandle.Username;
        // Uses the lower-left 184 by 184 pixel region of the avatar texture with the pivot at the
        // bottom-left corner, and creates a new sprite on every call.
        avatar.overrideSprite = Sprite.Create(userHandle.Avatar, new Rect(0, 0, 184, 184), Vector2.zero);
    }

    private void ConstructFriendsList()
    {
        // Both the count and the by-index lookup pass the same immediate-friend flag, so each
        // index refers to the same filtered list.
        int friendCount = Steamworks.SteamFriends.GetFriendCount(Steamworks.EFriendFlags.k_EFriendFlagImmediate);

        for (int i = 0; i < friendCount; i++)
        {
            Steamworks.CSteamID steamId = Steamworks.SteamFriends.GetFriendByIndex(i, Steamworks.EFriendFlags.k_EFriendFlagImmediate);
            string steamUserName = Steamworks.SteamFriends.GetFriendPersonaName(steamId);
            GameObject instance = Instantiate<GameObject>(friendsListEntryTemplate);
            instance.SetActive(true);
            RectTransform rt = instance.GetComponent<RectTransform>();
            rt.SetParent(friendsList);
            Text itemName = instance.GetComponentInChildren<Text>();
            itemName.text = string.Format("{0}", steamUserName);
            
        }

    }

}
