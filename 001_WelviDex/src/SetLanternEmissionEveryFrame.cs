using UnityEngine;

public class SetLanternEmissionEveryFrame : MonoBehaviour
{
    public float _emission = 1f;
    public Color _color = Color.white;

    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Expects at least two materials; touching materials creates per-renderer instances that
        // are rewritten every frame.
        var rend = GetComponent<SkinnedMeshRenderer> ().materials [1];
        rend.SetFloat ("_Strength", _emission);
        rend.SetColor ("_Emission", _color);
    }
}
