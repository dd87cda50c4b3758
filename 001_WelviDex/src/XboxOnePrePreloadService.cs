/*
 * Declares a MonoBehaviour that has no fields or methods.
 */
using UnityEngine;

public class XboxOnePrePreloadService : MonoBehaviour 
{
	#region Fields

	#endregion

	#region MonoBehaviour

	#endregion

	#region Public

	#endregion
}
