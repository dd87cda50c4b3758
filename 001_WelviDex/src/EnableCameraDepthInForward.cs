using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    private void Start()
    {
        Set();
    }

    /// <summary>
    /// Only None is replaced. A mode already set elsewhere, such as DepthNormals, is left as it is.
    /// </summary>
    private void Set()        
    {            
        // Give the camera a depth texture if it has none.            
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)            
        {                
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;            
        }     
    }
}
