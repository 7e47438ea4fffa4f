/*
 * Formats millisecond durations as zero-padded hours:minutes:seconds text for the total and
 * current playback time labels; the slider and scrollbar are only held as references.
 */
using SydeviaSDK.Network;
using UnityEngine;
using UnityEngine.UI;

public class ProgressPannelUI : MonoBehaviour
{
    /// <summary>
    /// 当前播放时长
    /// </summary>
    public Text currentTimeTxt;
    /// <summary>
    /// 总时长
    /// </summary>
    public Text totalTimeTxt;

    public Slider slider;
    public Scrollbar HVRSlider;

    void Start()
    {
        
    }

    public void SetTotalTime(int time = 0)
    {
        totalTimeTxt.text = formatTime(time);
    }

    public void SetCurrentTime(int time = 0)
    {
        currentTimeTxt.text = formatTime(time);
    }

    string formatTime(int time)
    {
        int hour = 0;
        int minute = 0;
        int second = 0;

        // Integer division drops leftover milliseconds; for example, 3725000 ms gives 3725 s, then
        // 62 min 5 s, then 1 h 2 min, printed as 01:02:05.
        second = time / 1000;
        if (second >= 60)
        { 
            minute = second / 60;
            second = second % 60;
        }
        if (minute >= 60)
        {
            hour = minute / 60;
            minute = minute % 60;
        }
        // Hours are never wrapped, so 100 or more hours print with three digits.
        string hourStr = hour < 10 ? "0" + hour : hour + "";
        string minuteStr = minute < 10 ? "0" + minute : minute + "";
        string secondStr = second < 10 ? "0" + second : second + "";
        return string.Format("{0}:{1}:{2}", hourStr, minuteStr, secondStr);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
