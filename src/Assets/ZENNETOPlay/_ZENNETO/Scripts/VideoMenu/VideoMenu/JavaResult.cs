/*
 * Defines a certificate check that can be attached to UnityWebRequest, plus plain data holders for
 * user and video details, which GVRSDKAndroidInfo combines into one object.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Networking;

public class CustomCertHandler : CertificateHandler
{
    /// <summary>
    /// Must be set before the request is sent, because the certificate's DNS name is compared
    /// against it exactly.
    /// </summary>
    public string host;

    /// <summary>
    /// Accepts the certificate only if its chain verifies and its DNS name equals host. A
    /// certificate that cannot be parsed or verified makes the method return false, which rejects
    /// the connection.
    /// </summary>
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        try
        {
            X509Certificate2 certificate = new X509Certificate2(certificateData);
            return certificate.Verify() && certificate.GetNameInfo(X509NameType.DnsName, false) == host;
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

/// <summary>
/// Every field is a string, including flag-like values such as isVR.
/// </summary>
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
