/*
 * Keeps the attached CanvasGroup at 0.75 opacity from Start on and switches it to full opacity
 * (1.0) while highlighted, back to 0.75 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControlUI : MonoBehaviour
{
    private float alpha_N = 0.75f;
    private float alpha_F = 1.0f;
    private CanvasGroup playerGroup;

    private void Awake()
    {
        playerGroup = GetComponent<CanvasGroup>();

    }

    private void Start()
    {
        playerGroup.alpha = alpha_N;
    }

    public void ChangeCanvasGroupAlpha(bool isHeightLight)
    {
        playerGroup.alpha = isHeightLight ? alpha_F : alpha_N;
    }
}
