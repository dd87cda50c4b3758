/*
 * Makes the attached LightPillar send to all its branches at a fixed rate, starting once Start
 * runs.
 */
using WelviDex.Extensions;
using UnityEngine;

namespace NorthernTemple
{
	[RequireComponent(typeof(LightPillar))]
	public class AutoFire : MonoBehaviour 
	{
		private LightPillar pillar;
		[SerializeField] private float rate = 1f;

		private bool isFiring = false;
		private float lastFire = 0f;

		public AutoFire(){}
		
		private bool TimeToFire
		{
			// Fires once more than 1/rate seconds have passed since the last shot, for example
			// every 0.5 seconds at rate 2.
			get { return isFiring && Time.time > lastFire + 1 / rate; }
		}

		private void Start()
		{
			pillar = GetComponent<LightPillar>();
			
			StartFiring();
		}

		private void Update()
		{
			if(TimeToFire)
				Fire();
		}
		
		private void Fire()
		{
			lastFire = Time.time;
			pillar.SendAll();
		}
		
		public void StartFiring()
		{
			isFiring = true;
		}
		
		private void OnValidate()
		{
			if(rate < 0.01f)
				rate = 0.01f;
		}
	}
}
