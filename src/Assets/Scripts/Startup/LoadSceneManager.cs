/*
 * Loads a scene asynchronously but holds back its activation until loading is done and at least
 * asytime seconds have passed, checked each frame in Update.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneManager : Singleton<LoadSceneManager>
{
  [HideInInspector]
  public float asytime;
  private AsyncOperation asyload;
  private float timecount;

  //异步加载关卡
  private void Update()
  {
    if (asyload != null)
    {
      if (timecount <= asytime)
      {
        timecount += Time.deltaTime;
      }

      // While activation is held back, Unity stops progress at 0.9, so this value means loaded;
      // clearing asyload ends the checks.
      if (asyload.progress >= 0.9f && timecount >= asytime)
      {
        asyload.allowSceneActivation = true;
        asyload = null;
      }
    }
  }

  public void AsyLoadScene(string scenename, float asytime = 0)
  {
    try
    {
      this.asytime = asytime;
      asyload = SceneManager.LoadSceneAsync(scenename);
      asyload.allowSceneActivation = false;
    }
    catch (Exception)
    {
      throw;
    }
  }
}
