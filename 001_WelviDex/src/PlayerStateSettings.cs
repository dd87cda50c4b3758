/*
 * Serializable bundle of a model GameObject, its Animator, a RendererMaterial slot and
 * PlayerCharacteristics. The model and animator have public setters, while the material slot and
 * characteristics are exposed only through getters.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStateSettings
{
    [SerializeField]
    private GameObject modelReference = null;
    [SerializeField]
    private Animator animatorReference = null;
    [SerializeField]
    private RendererMaterial bodyMaterial = null;
    [SerializeField]
    private PlayerCharacteristics characteristics;

    public GameObject ModelReference { get { return modelReference; } set { modelReference = value; } }
    public Animator AnimatorReference { get { return animatorReference; } set { animatorReference = value; } }
    public PlayerCharacteristics Characteristics { get { return characteristics; } }
    public RendererMaterial BodyMaterial { get { return bodyMaterial; } }
}
