using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class ImaxSceneShaderSetting : MonoBehaviour
{
    void Start()
    {
        Shader.SetGlobalInt("_isLeftRightImax", 0);
        Shader.SetGlobalInt("_isUpDownImax", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
