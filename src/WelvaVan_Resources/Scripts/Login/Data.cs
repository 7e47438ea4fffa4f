/// <summary>
/// Declares plain data holders with public fields and no behaviour: an empty class, a class for a
/// user's account and login details, and a class for remembered settings such as channel, volume
/// and brightness.
/// </summary>
public class Data
{

}

public class UserInfoData
{
    public string userAccount;                      //用户账
    public string password;                         //登录密码
    public string Nickname;                         //昵称
    public string vivid;                            //头像
    public string sex;                              //性别
    public bool isremember;                         //记住密码
    public string lastlogintime;                    //最后登录时间
}

public class UserBehaviorData
{
    public string channe;                           //上次频道
    public bool ligthisopen;                        //实验室是否开启
    /// <summary>
    /// These float settings have no range check in this class, so any bounds are left to the code
    /// that sets them.
    /// </summary>
    public float volume;                            //上次音量
    public float screenbrightness;                  //屏幕亮度
    public float spacebrightness;                   //中间屏亮度
    public float screensize;                        //屏幕尺寸

}
