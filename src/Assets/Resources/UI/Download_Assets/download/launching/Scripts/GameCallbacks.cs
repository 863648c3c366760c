/// <summary>
/// Declares callback signatures: parameterless delegates, interfaces whose implementers receive
/// offerwall, push, in-app purchase, license and result notifications as integer codes or purchase
/// details, and a struct pairing an achievement id with its completion date.
/// </summary>
delegate void BuffFlashFunc();
delegate void FireWorksFunc();
delegate void GameMissionFunc();

public delegate void DelegatePlay();

public interface DRATADEXOfferwallCallback
{
    void onOfferwallCallback(int result);
}

public interface DRATADEXPushCallback
{
    void onReceivedGCMPush(int pushID, int remainPushCallback);
    void onReceivedLocalPush(int pushID, int remainPushCallback);
}

public interface IInAppCallback
{
    void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue);
}

public interface ILicenseCallback
{
    void AUTHORIZE_LICENSE_SUCCESS(object stateValue);
    void AUTHORIZE_LICENSE_FAILED(object stateValue);
}

public interface IMercuryCallback
{
    void onMercuryResult(int result);
}

/// <summary>
/// Both fields are strings, so the date keeps whatever text form the caller supplies.
/// </summary>
public struct CompleteAchieveInfo
{
    public string m_strAchieveId;
    public string m_achieveDate;
}
