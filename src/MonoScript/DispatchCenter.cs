using System;
using System.Collections.Generic;
using UnityEngine;

public class DispatchCenter : MonoBehaviour
{
    public delegate void DispatchListenerCallback(DispatchType type, object[] parameters = null);


    public Dictionary<DispatchType, List<DispatchListenerCallback>> cbDic = new Dictionary<DispatchType, List<DispatchListenerCallback>>();

    public static DispatchCenter _instance;
    public static DispatchCenter Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("DispatchCenter").AddComponent<DispatchCenter>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public bool AddEventListener(DispatchType type, DispatchListenerCallback callback)
    {
        

        if (cbDic.ContainsKey(type))
        {
            List<DispatchListenerCallback> lsCallbacks = cbDic[type];
            if (lsCallbacks.Contains(callback))
            {
                Debug.LogWarning("重复回调添加" + callback);
                return false;
            }
            else
            {
                lsCallbacks.Add(callback);
            }
        }
        else
        {
            cbDic.Add(type, new List<DispatchListenerCallback>() { callback });
        }

        return true;
    }

    public bool RemoveListener(DispatchType type, DispatchListenerCallback callback)
    {
        if (cbDic.ContainsKey(type) && cbDic[type].Contains(callback))
        {
            cbDic[type].Remove(callback);
            return true;
        }

        return false;
    }

    public void Dispatch(DispatchType type, params object[] data)
    {
        if (cbDic.ContainsKey(type))
        {
            foreach (var item in cbDic[type].ToArray())
            {
                item(type, data);
            }
        }
    }

}
