/*
 * Swaps the additively loaded background scene: a request for a different scene unloads the
 * current one first, then loads the new one in Additive mode. The switch toggles are made
 * non-interactable during an unload and re-enabled when a load completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SwitchPlaySceneBG : MonoBehaviour
{

    public string cureentbgscene;

    string toscenename;

    public Toggle[] switchToggleArr;

    void Awake()
    {

    }

    public void AddLoadScene(string scenename)
    {
        // The name is recorded when a load starts, so a repeated request for a scene still loading
        // is ignored too.
        if (cureentbgscene != null && cureentbgscene.Equals(scenename))
        {
            return;
        }
        AsyUnLoadScene(scenename);
    }

    private void AsyUnLoadScene(string scenename)
    {
        // Kept in a field because the unload completion callback needs the target name.
        toscenename = scenename;
        if (!string.IsNullOrEmpty(cureentbgscene))
        {

            for(int i = 0; i < switchToggleArr.Length; i++)
            {
                switchToggleArr[i].interactable = false;
            }

            SceneManager.UnloadSceneAsync(cureentbgscene).completed += UnloadProgress;
        }
        else
        {
            // With no current scene, loading starts directly and the toggles are never disabled.
            AsyAddLoadScene(toscenename);
        }
    }

    void UnloadProgress(AsyncOperation obj)
    {
        if (obj.progress > 0.9f)
        {
            AsyAddLoadScene(toscenename);
        }
    }


    private void AsyAddLoadScene(string scenename)
    {
        var ao = SceneManager.LoadSceneAsync(scenename, LoadSceneMode.Additive);
        cureentbgscene = scenename;
        ao.completed += LoadProgress;
    }


    void LoadProgress(AsyncOperation obj)
    {
        if (obj.progress > 0.9f)
        {
            for (int i = 0; i < switchToggleArr.Length; i++)
            {
                switchToggleArr[i].interactable = true;
            }
            Debug.Log("  完成  切换背景");
        }

    }
}
