/*
 * Keeps a settings row's label and object name in sync, in the editor too, and finds the row's
 * control by looking for a Button, then a Slider, then a Toggle in its children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[ExecuteInEditMode]
public class MenuItemSettings : MonoBehaviour
{
    [Header("Controller settings")]
    public string controllername;
    public string labelname;

    GameObject controller;

    Text text;

    public GameObject Controller
    {
        get
        {
            // The first kind found wins and is cached; later lookups return it even if other
            // controls exist.
            if (controller == null && gameObject.GetComponentInChildren<Button>() != null)
            {
                controller = gameObject.GetComponentInChildren<Button>().gameObject;
            }
            if (controller == null && gameObject.GetComponentInChildren<Slider>() != null)
            {
                controller = gameObject.GetComponentInChildren<Slider>().gameObject;
            }
            if (controller == null && gameObject.GetComponentInChildren<Toggle>() != null)
            {
                controller = gameObject.GetComponentInChildren<Toggle>().gameObject;
            }
            return controller;
        }
    }

    Text myText
    {
        get
        {
            if(text == null)
            {
                text = GetComponentInChildren<Text>();
            }
            return text;
        }
    }

    void Awake()
    {
    }

    void Update()
    {
        if (!string.IsNullOrEmpty(labelname))
        {
            myText.text = labelname;
            if (!string.IsNullOrEmpty(controllername)) {
                // Example: controllername "volume" and labelname "Music" name the object
                // "volume_Music".
                gameObject.name = controllername + "_" + labelname;
            }
        }
    }
}
