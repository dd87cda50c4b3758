using UnityEngine;

/// <summary>
/// Empty placeholder behaviour with no puzzle logic.
/// </summary>
public class EastTemplePlatformPuzzle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
