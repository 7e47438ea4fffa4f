/*
 * Keeps a stack of modal message boxes on a canvas that survives scene loads, with only the top
 * box visible. Start instantiates that canvas from ResourcesManager, finds its mask and caches the
 * main camera, so the Show methods rely on Start having run. Each Show method hides the current
 * top, instantiates a new box under the canvas with the mask on, and pushes it. It then places,
 * scales and fills the box. On button boxes, each button runs ShowStackPeekMsgBox and then the
 * caller's action. ShowStackPeekMsgBox destroys the top, drops destroyed entries, reveals the next
 * box and turns off the mask once the stack is empty.
 */
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息盒子
/// </summary>
public class MessageBox : Singleton<MessageBox>
{
    /// <summary>
    /// Uniform scale applied to every new box.
    /// </summary>
    public float scale = 1f;

    /// <summary>
    /// Distance along the camera's forward direction used when a box is placed in front of the
    /// view.
    /// </summary>
    public float distance = 1.7f;
   
    /// <summary>
    /// Returns the live stack itself; pushing or popping through it changes what the box methods
    /// see.
    /// </summary>
    public Stack<GameObject> MsgboxStack {
        get {
            return msgboxStack;
        } 
    }
    /// <summary>
    /// Entries can turn null when a box object is destroyed elsewhere, since Unity's == null then
    /// reports true; the methods below pop or skip such entries.
    /// </summary>
    private Stack<GameObject> msgboxStack = new Stack<GameObject>();   //消息盒子栈

    /// <summary>
    /// Seconds since the top box was last moved; reset every 6 seconds and when the stack empties.
    /// </summary>
    private float intervalTime;     //计时
    private Transform m_Camera;     //摄像头

    private Transform canvas;         //canvas
    /// <summary>
    /// When true, new boxes also take the camera's rotation.
    /// </summary>
    private bool isrotation;        //控制MessageBox的是否自动旋转
    private GameObject maskImage;   //Canvas/maskImage

    private void Awake()
    {
        msgboxStack.Clear();
    }

    void Start()
    {
        GameObject c = GameObject.Instantiate(ResourcesManager.Instance.messageBoxCanvas);
        canvas = c.transform;

        maskImage = canvas.Find("MaskImage").gameObject;
        maskImage.gameObject.SetActive(false);
        // The canvas survives scene loads, and so do the boxes parented to it.
        GameObject.DontDestroyOnLoad(c);

        m_Camera = SDKGlobalManager.Instance.mainCamera.transform;
    }

    void Update()
    {
    }

    /// <summary>
    /// Gvr设备注视超时计时
    /// </summary>
    private void GvrTouchCountTime()
    {
        // Example: once more than 6 s of frame time has built up with a box open, the top box
        // moves to camera.forward * distance, 1.7 units by default, and the timer restarts.
        if (msgboxStack.Count > 0)
        {
            intervalTime += Time.deltaTime;
            if (intervalTime > 6.0f)
            {
                // A destroyed top entry is popped instead of moved, one per call.
                if (msgboxStack.Peek() == null)
                {
                    msgboxStack.Pop();
                    return;
                }
                if (m_Camera)
                {
                    msgboxStack.Peek().transform.position = m_Camera.forward * distance; //将消息盒子在头显前显示
                }
                
                intervalTime = 0;
            }
        }
        else
        {
            // With no boxes left the mask is hidden and the timer is cleared.
            if (maskImage.gameObject.activeSelf)
            {
                maskImage.gameObject.SetActive(false);
            }

            if (intervalTime != 0)
            {
                intervalTime = 0;
            }
        }
    }


    /// <summary>
    /// 显示无按钮的视频盒子
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="color">字体颜色</param>
    /// <param name="deltime">显示时间</param>
    public void ShowNoBtnBox(string message, Color color,System.Action dismissAction, float deltime = 3.0f)
    {
        // The previous top is hidden, not destroyed, so ShowStackPeekMsgBox can reveal it again
        // later.
        if (msgboxStack.Count > 0 && msgboxStack.Peek() != null)
        {
            msgboxStack.Peek().SetActive(false);   //显示当前盒子，隐藏上一个消息盒子
        }
        
        GameObject obj = InstantiateBox(ResourcesManager.Instance.noBtnBox);    //没有按钮的消息盒子
        // The added component is given the display time and the dismiss callback.
        var mb = obj.AddComponent<NoButtonBoxManager>();        //将消息盒子代码添加到这个物体上
        mb.deletetime = deltime;    //消息盒子的显示时间
        mb.m_DismissAction = dismissAction;
        msgboxStack.Push(obj);      //将消息盒子添加到消息盒子栈中

        // Default placement is centred, 1000 units deep in the canvas's local space.
        obj.transform.localPosition = new Vector3(0, 0, 1000);
        if (isrotation)
        {

            Vector3 msgboxFindVector = m_Camera.forward * distance;
            obj.transform.localPosition = new Vector3(0, msgboxFindVector.y, msgboxFindVector.z);
            obj.transform.localPosition = new Vector3(0, 0, 1000);
            // The box turns to face the same way as the camera.
            obj.transform.rotation = m_Camera.rotation;
        }

        obj.transform.localScale = Vector3.one * scale;  //设置大小

        // The message goes into the TextMeshProUGUI on the child named Text_detail.
        TMPro.TextMeshProUGUI textMeshPro = obj.transform.Find("Text_detail").GetComponent<TMPro.TextMeshProUGUI>();  //设置消息盒子的文本
        if (textMeshPro != null)
        {
            textMeshPro.text = message;
            // Passing white keeps the prefab's own text colour; any other colour replaces it.
            if (color != Color.white)
            {
                textMeshPro.color = color;
            }
        }
    }

    /// <summary>
    /// 显示无按钮的视频盒子 TextMeshPro 版本
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="color">字体颜色</param>
    /// <param name="deltime">显示时间</param>
    public void ShowNoBtnBox(string message, Color color,float deltime = 3.0f)
    {
        // Same as the overload above, but without a dismiss callback.
        if (msgboxStack.Count > 0 && msgboxStack.Peek() != null)
        {
            msgboxStack.Peek().SetActive(false);   //显示当前盒子，隐藏上一个消息盒子
        }

        GameObject obj = InstantiateBox(ResourcesManager.Instance.noBtnBox);    //没有按钮的消息盒子
        var mb = obj.AddComponent<NoButtonBoxManager>();        //将消息盒子代码添加到这个物体上
        mb.deletetime = deltime;    //消息盒子的显示时间

        msgboxStack.Push(obj);      //将消息盒子添加到消息盒子栈中

        obj.transform.localPosition = new Vector3(0, 0, 1000);
        if (isrotation)
        {

            Vector3 msgboxFindVector = m_Camera.forward * distance;
            obj.transform.localPosition = new Vector3(0, msgboxFindVector.y, msgboxFindVector.z);
            obj.transform.localPosition = new Vector3(0, 0, 1000);
            obj.transform.rotation = m_Camera.rotation;
        }

        obj.transform.localScale = Vector3.one * scale;  //设置大小

        TMPro.TextMeshProUGUI textMeshPro = obj.transform.Find("Text_detail").GetComponent<TMPro.TextMeshProUGUI>();  //设置消息盒子的文本
        if (textMeshPro != null)
        {
            textMeshPro.text = message;
            if (color != Color.white)
            {
                textMeshPro.color = color;
            }
        }
    }

    /// <summary>
    /// 一个按钮的消息盒子 ugui版
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="color">字体颜色</param>
    /// <param name="confirm">确认委托</param>
    /// <param name="confirmbtntext">确认按钮字体</param>
    public void ShowOneBtnBox(string message, Color color, System.Action confirm = null, string confirmbtntext = null)
    {
        if (msgboxStack.Count > 0 && msgboxStack.Peek() != null)
        {
            msgboxStack.Peek().SetActive(false);   //显示当前盒子，隐藏上一个消息盒子
        }

        GameObject obj = InstantiateBox(ResourcesManager.Instance.oneBtnBox);
        msgboxStack.Push(obj);

        // Button boxes sit 80 units higher than the no-button boxes.
        obj.transform.localPosition = new Vector3(0, 80, 1000);
        if (isrotation)
        {

            Vector3 msgboxFindVector = m_Camera.forward * distance;
            obj.transform.localPosition = new Vector3(0, msgboxFindVector.y, msgboxFindVector.z);
            obj.transform.localPosition = new Vector3(0, 80, 1000);
            obj.transform.rotation = m_Camera.rotation;
        }
        
        obj.transform.localScale = Vector3.one * scale;
        // These boxes use a legacy UI Text on Text_detail rather than TextMeshPro.
        Text text = obj.transform.Find("Text_detail").GetComponent<Text>();
        if (text != null)
        {
            text.text = message;
            if (color != Color.white)
            {
                text.color = color;
            }
        }
        // Each new box gets its own listener; the label changes only when text is given, otherwise
        // the prefab's label stays.
        Button confirmbtn = obj.transform.Find("btn_confirm").GetComponent<Button>();
        if (confirmbtn != null)
        {
            if (confirmbtntext != null)
            {
               confirmbtn.GetComponentInChildren<Text>().text = confirmbtntext;
            }
            confirmbtn.onClick.AddListener(() =>
            {
                // The box is destroyed and the previous one revealed before confirm runs, so a box
                // opened inside confirm is pushed on top of that revealed box.
                OnConfirmBtnClick();
                if (confirm != null)
                {
                    confirm();                
                }
            });
        }
    }

    /// <summary>
    /// 两个按钮的消息盒子   ugui版
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="color">颜色</param>
    /// <param name="confirm">确认委托</param>
    /// <param name="cancel">取消委托</param>
    /// <param name="confirmbtntext">确认按钮字体</param>
    /// <param name="cancelbtntext">取消按钮字体</param>
    public void ShowTwoBtnBox(string message, Color color, System.Action confirm = null, System.Action cancel = null, string confirmbtntext = null, string cancelbtntext = null)
    {
        if (msgboxStack.Count > 0 && msgboxStack.Peek() != null)
        {
            msgboxStack.Peek().SetActive(false);   //显示当前盒子，隐藏上一个消息盒子
        }

        GameObject obj = InstantiateBox(ResourcesManager.Instance.twoBtnBox);
        msgboxStack.Push(obj);
        obj.transform.localPosition = new Vector3(0, 80, 1000);
        if (isrotation)
        {

            Vector3 msgboxFindVector = m_Camera.forward * distance;
            obj.transform.localPosition = new Vector3(0, msgboxFindVector.y, msgboxFindVector.z);
            obj.transform.localPosition = new Vector3(0, 80, 1000);
            obj.transform.rotation = m_Camera.rotation;
        }
        
        obj.transform.localScale = Vector3.one * scale;
        Text text = obj.transform.Find("Text_detail").GetComponent<Text>();
        if (text != null)
        {
            text.text = message;
            if (color != Color.white)
            {
                text.color = color;
            }
        }
        Button confirmbtn = obj.transform.Find("btn_confirm").GetComponent<Button>();
        if (confirmbtn != null)
        {
            if (confirmbtntext != null)
            {
                confirmbtn.GetComponentInChildren<Text>().text = confirmbtntext;
            }
            // Both buttons close this box first and then run their callback; either callback may
            // be null.
            confirmbtn.onClick.AddListener(() =>
            {
                OnConfirmBtnClick();
                if (confirm != null)
                {
                    confirm();
                }
              
            });

        }
        Button cancelbtn = obj.transform.Find("btn_cancel").GetComponent<Button>();
        if (cancelbtn != null)
        {
            if (cancelbtntext != null)
            {
                cancelbtn.GetComponentInChildren<Text>().text = cancelbtntext;
            }
            cancelbtn.onClick.AddListener(() =>
            {
                OnCancelBtnClick();
                if (cancel != null)
                {
                    cancel();
                }
              
            });
        }
    }
    /// <summary>
    /// 实例化盒子
    /// </summary>
    /// <param name="box"></param>
    /// <returns></returns>
    private GameObject InstantiateBox(GameObject box)
    {
        // Every new box turns the mask on; it goes off only when the stack empties in
        // ShowStackPeekMsgBox, GvrTouchCountTime or ClearAllBox.
        maskImage.gameObject.SetActive(true);
        return GameObject.Instantiate(box, canvas);
    }

    private void OnConfirmBtnClick()
    {
        ShowStackPeekMsgBox();
    }

    private void OnCancelBtnClick()
    {
        ShowStackPeekMsgBox();
    }

    /// <summary>
    /// 栈操作，销毁现有的消息盒子，并显示之前的出现的盒子
    /// </summary>
    public void ShowStackPeekMsgBox()
    {
        if (msgboxStack.Count < 1)
        {
            return;
        }
        // An already destroyed top is not popped here; the loop below drops it together with any
        // other dead entries.
        if (msgboxStack.Peek() != null)
        {
            Destroy(msgboxStack.Pop());
        }
        // Example: with stack A, dead, B (top), B is destroyed, the dead entry is popped, and A is
        // reactivated.
        while (msgboxStack.Count > 0 && msgboxStack.Peek() == null)
        {
            msgboxStack.Pop();   //已销毁的盒子出栈
        }

        if (msgboxStack.Count > 0 && msgboxStack.Peek() != null)
        {
            msgboxStack.Peek().SetActive(true);
        }
        if (msgboxStack.Count == 0 && maskImage.gameObject.activeSelf)
        {
            maskImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除所有的消息盒子
    /// </summary>
    public void ClearAllBox()
    {
        // Each live box is destroyed, then Clear drops all entries including null ones, and the
        // mask is switched off regardless.
        foreach (var item in msgboxStack)
        {
            if (item != null)
            {
                Destroy(item);
            }
        }
        msgboxStack.Clear();
        maskImage.gameObject.SetActive(false);
    }
}
