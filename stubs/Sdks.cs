// Stand-ins for the TalkingData and AppsFlyer analytics SDKs (each call is recorded in SdkLog and
// printed, nothing is sent) and for DOTween, which the scripts import without calling.
using System;
using System.Collections.Generic;
using System.Linq;

public static class SdkLog
{
    public static readonly List<string> Calls = new List<string>();
    internal static void Add(string call)
    {
        Calls.Add(call);
        Console.WriteLine("[analytics] " + call);
    }
    internal static string Join<T>(Dictionary<string, T> values)
    {
        return string.Join(",", values.Select(kv => kv.Key + "=" + kv.Value));
    }
}

public enum AccountType { ANONYMOUS, REGISTERED }

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { SdkLog.Add("OnStart " + appId + " " + channelId); }
    /// <summary>
    /// Returns this machine's name, where the TalkingData SDK gives an identifier for the device.
    /// </summary>
    public static string GetDeviceId() { return Environment.MachineName; }
    public static void OnEvent(string actionId, Dictionary<string, object> parameters) { SdkLog.Add("OnEvent " + actionId + " " + SdkLog.Join(parameters)); }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        SdkLog.Add("SetAccount " + accountId);
        return new TDGAAccount();
    }
    public void SetAccountType(AccountType type) { SdkLog.Add("SetAccountType " + type); }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { SdkLog.Add("OnBegin " + missionId); }
    public static void OnCompleted(string missionId) { SdkLog.Add("OnCompleted " + missionId); }
    public static void OnFailed(string missionId, string cause) { SdkLog.Add("OnFailed " + missionId + " " + cause); }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        // The virtual currency amount is dropped from the logged call, though the real SDK takes
        // it as part of the charge request.
        SdkLog.Add("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
    }
    public static void OnChargeSuccess(string orderId) { SdkLog.Add("OnChargeSuccess " + orderId); }
}

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { SdkLog.Add("setAppsFlyerKey " + key); }
    public static void setAppID(string appId) { SdkLog.Add("setAppID " + appId); }
    public static void trackAppLaunch() { SdkLog.Add("trackAppLaunch"); }
    public static void init(string devKey, string callbackObject) { SdkLog.Add("init " + devKey); }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { SdkLog.Add("trackRichEvent " + eventName + " " + SdkLog.Join(eventValues)); }
}

namespace DG.Tweening
{
    // A namespace is seen from another assembly only through a type in it.
    internal static class DOTween { }
}
