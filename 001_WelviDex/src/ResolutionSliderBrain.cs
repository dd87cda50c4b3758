/*
 * Sets the label of the MenuItemBrain on the same object to "Resolution" at Start. Slider value
 * changes have no effect.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class ResolutionSliderBrain : MonoBehaviour {

    private MenuItemBrain brain;
    private int current;

	// Use this for initialization
	void Start () {
        brain = GetComponent<MenuItemBrain>();
        brain.TEXT.text = "Resolution";
        

	}

    public void OnValueChanged(float value)
    {
        
    }
}
