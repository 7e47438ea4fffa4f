using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Networking;

public class CustomCertHandler : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        try
        {
            return new X509Certificate2(certificateData).Verify();
        }
        catch (Exception)
        {
            return false;
        }
    }
}

public class GVRSDKUserInfo
{
    public string appVersion
    {
        get;
        set;
    }
    public string cookie
    {
        get;
        set;
    }
    public string epgurl
    {
        get;
        set;
    }

    public string sessionID
    {
        get;
        set;
    }

    public string userID
    {
        get;
        set;
    }
}

public class GVRSDKVideoInfo
{
    public string callType
    {
        get;
        set;
    }
    public string isVR
    {
        get;
        set;
    }
    public string playUrl
    {
        get;
        set;
    }
    public string vodId
    {
        get;
        set;
    }
    public string visualType
    {
        get;
        set;
    }
}


public class GVRSDKAndroidInfo
{
    public GVRSDKUserInfo userInfo
    {
        get;
        set;
    }
    public GVRSDKVideoInfo videoInfo
    {
        get;
        set;
    }

}
