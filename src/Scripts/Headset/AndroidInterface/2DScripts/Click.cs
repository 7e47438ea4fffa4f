using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 解决 鼠标 以及 手柄点击 触发的UI问题
/// </summary>
public class Click : MonoBehaviour, IPointerClickHandler
{
    public System.Action<GameObject, GameObject> OnClickedEvent;

    /// <summary>
    /// 鼠标 以及 手柄点击都会触发的方法
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickedEvent?.Invoke(this.gameObject, eventData.pointerCurrentRaycast.gameObject);
    }
}
