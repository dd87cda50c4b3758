/*
 * On Start, applies a configured emission rate, start color and material to each listed particle
 * system, each behind its own toggle.
 */
using WelviDex.Logger;
using System.Collections.Generic;
using UnityEngine;
using Logger = WelviDex.Logger.Logger;

public class ParticleSetPropertiesAtStart : MonoBehaviour
{
  [SerializeField]
  private List<ParticleSystem> particleSystems;
  [SerializeField]
  private bool switchMaterial;
  [SerializeField]
  private Material material;
  [SerializeField]
  private bool setEmissionRate = true;
  [SerializeField]
  private float emissionRate = 10f;
  [SerializeField]
  private bool setColor = true;
  [SerializeField]
  private Color color = Color.white;

  private void Start()
  {
    for (int i = 0; i < particleSystems.Count; i++)
    {
      SetPropertiesToParticleSystem(particleSystems[i]);
    }
  }

  private void SetPropertiesToParticleSystem(ParticleSystem system)
  {
    if (setEmissionRate)
    {
      // The module and MinMaxCurve are structs copied out, edited and assigned back; the curve
      // must be reassigned for the new constant to apply.
      ParticleSystem.EmissionModule emission = system.emission;
      ParticleSystem.MinMaxCurve rateOverTime = emission.rateOverTime;
      rateOverTime.constant = emissionRate;
      emission.rateOverTime = rateOverTime;
      Logger.Log("Changed emission rate on XB1");
    }
    if (setColor)
    {
      // The start color goes through the same copy, edit and assign sequence on MinMaxGradient.
      ParticleSystem.MainModule main = system.main;
      ParticleSystem.MinMaxGradient startColor = main.startColor;
      startColor.color = color;
      main.startColor = startColor;
      Logger.Log("Changed color on XB1");
    }
    if (switchMaterial)
    {
      // Requires a Renderer on the particle system's GameObject.
      system.GetComponent<Renderer>().material = material;
    }
  }
}
