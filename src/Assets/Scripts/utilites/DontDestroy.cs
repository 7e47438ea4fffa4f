using UnityEngine;

/// <summary>
/// 切换场景时不销毁所在对象
/// </summary>
public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
