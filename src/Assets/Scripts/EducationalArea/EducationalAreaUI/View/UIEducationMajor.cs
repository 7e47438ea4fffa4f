using UnityEngine;

/// <summary>
/// 专业界面
/// </summary>
public class UIEducationMajor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
