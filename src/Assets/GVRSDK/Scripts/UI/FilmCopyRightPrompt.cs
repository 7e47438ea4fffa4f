/*
 * Keeps a single prompt alive across scene loads and starts it hidden. When shown, it floats 4.5
 * units ahead of the main camera at its own height and hides itself after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FilmCopyRightPrompt : MonoBehaviour
{
    public static FilmCopyRightPrompt Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Instance is assigned before deactivating, so callers can still reach the hidden prompt.
        gameObject.SetActive(false);
    }

    private void Update()
    {
        float curPY = transform.position.y;

        Vector3 camFor = Camera.main.transform.forward; camFor.y = 0;
        camFor.Normalize();
        transform.position = Camera.main.transform.position + camFor * 4.5f;
        // Only x and z follow the camera. With the camera at y=1.6 and the prompt at y=2, the
        // prompt stays at y=2.
        transform.position = new Vector3(transform.position.x, curPY, transform.position.z);

        transform.forward = Vector3.Lerp(transform.forward, Vector3.ProjectOnPlane(Camera.main.transform.forward, Vector3.up), 1);
    }

    public void ShowCopyRightPrompt()
    {
        gameObject.SetActive(true);
        // Calling this again within three seconds restarts the countdown rather than stacking
        // timers.
        StopAllCoroutines();
        StartCoroutine(DelayToHidePrompt());
    }

    IEnumerator DelayToHidePrompt()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
