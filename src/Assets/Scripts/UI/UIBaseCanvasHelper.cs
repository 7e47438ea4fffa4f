using UnityEngine;

/// <summary>
/// 标记运行时新建的 UI 根画布
/// </summary>
public class UIBaseCanvasHelper : MonoBehaviour
{
}
