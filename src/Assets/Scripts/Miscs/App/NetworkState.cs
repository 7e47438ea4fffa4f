namespace ZENNETO.StanderMobile.Network
{
    /// <summary>
    /// 网络状态与 wifi 信号格数
    /// </summary>
    public enum NetworkState
    {
        NoNetwork,
        NoWifiSignal,
        WifiSigalState1,
        WifiSigalState2,
        WifiSigalState3,
        WifiSigalState4,
        MobileNetwork,
    }
}
