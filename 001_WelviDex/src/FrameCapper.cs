/*
 * Sets the application's target frame rate to 150 when the component starts.
 */
using UnityEngine;

		public class FrameCapper : MonoBehaviour
		{
			void Start()
			{
        Application.targetFrameRate = 150;
			}
		}
