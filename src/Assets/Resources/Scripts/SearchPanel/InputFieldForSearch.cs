/*
 * Exposes the base InputField's protected on-screen keyboard through a read-only property.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldForSearch : InputField
{
    /// <summary>
    /// 重写键盘对象的访问权限，写属性从而对外部只读
    /// </summary>
    public TouchScreenKeyboard TouchScreenKeyboard
    {
        get
        {
            return m_Keyboard;
        }
    }
}
