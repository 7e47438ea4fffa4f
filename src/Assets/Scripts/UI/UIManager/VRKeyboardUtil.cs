/*
 * Keeps this singleton's game object alive across scene loads.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class VRKeyboardUtil : Singleton<VRKeyboardUtil>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
