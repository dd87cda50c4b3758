using UnityEngine;


	/// <summary>
	/// One pillar of the Rotator puzzle in the Temple of Shadows.
	/// </summary>
	public class RotatorPillar : MonoBehaviour 
	{
		private bool isReady = false;


        /// <summary>
        /// Rotation handlers currently have empty bodies.
        /// </summary>
        public void Rotate45(IndexSlider args) {
        }
        public void Rotate135(IndexSlider args)
		{
        }
        public void Rotate180(IndexSlider args)
		{
		}
			
	}
