using UnityEngine;

public class InitSceneBGSphere : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector; Start and Update below do nothing.
    /// </summary>
    public MeshRenderer MeshRenderer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
