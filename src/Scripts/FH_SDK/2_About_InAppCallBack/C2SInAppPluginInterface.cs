/*
 * Defines the data shapes and the abstract contract for an in-app billing bridge, plus two sets of
 * integer constants. The first set identifies billing targets: these are passed to iapInitialize
 * and come back as the first field of a success or restore reply. The second set gives positions
 * inside that reply's tab-split string array. The base class is a MonoBehaviour, so each
 * implementation lives as a component on a GameObject.
 */
using UnityEngine;

/// <summary>
/// Holds one product from the item list reply, filled field by field in the order productID,
/// formattedString, localizedTitle, localizedDescription.
/// </summary>
public class ItemList
{
    public string productID;
    public string formattedString;
    public string localizedTitle;
    public string localizedDescription;
}

public class ErrorStateValue
{
    /// <summary>
    /// The fields start as string.Empty, so a short failure reply leaves the missing parts empty
    /// instead of null.
    /// </summary>
    public string errorCode = string.Empty;
    public string errorValue = string.Empty;
    public string errorMsg = string.Empty;
}

public abstract class C2SInAppPluginInterface : MonoBehaviour
{
    /// <summary>
    /// Billing target identifiers; InAppCallBack compares the parsed first field of a reply against
    /// these, and the value 14 is not among them.
    /// </summary>
    public const int TstoreBilling = 2;
    public const int ollehMarketBilling = 3;
    public const int OZstoreBilling = 4;
    public const int ThirdPartyBilling = 5;
    public const int qiipBilling = 6;
    public const int HamiBilling = 7;
    public const int LebiBilling = 8;
    public const int PlasmaBilling = 9;
    public const int AmazonBilling = 10;
    public const int KDDIBilling = 11;
    public const int MMBilling = 12;
    public const int MBizBilling = 13;
    public const int GooglePlayBilling = 15;


    /// <summary>
    /// Positions within the success or restore string array; MARKET_NUMBER 0 holds the billing
    /// target number that selects which of the other positions are filled.
    /// </summary>
    public const int MARKET_NUMBER = 0;
    public const int MARKET_NAME = 1;
    public const int GOOGLEINAPP_RECEIPT = 2;
    public const int GOOGLEINAPP_SIGNATURE = 3;
    public const int TSTORE_TRANSACTION = 4;
    public const int OLLEHMARKET_TRANSACTIONID = 6;
    public const int OLLEHMARKET_DATELOCAL = 7;
    public const int OZSTORE_DATELOCAL = 8;
    public const int OZSTORE_UKEY = 37;
    public const int OZSTORE_TXID = 38;
    public const int THIRDPARTY_ORDERKEY = 9;
    public const int QIIP_DATELOCAL = 10;
    public const int HAMI_DATELOCAL = 11;
    public const int LEBI_BILLINGNUM = 12;
    public const int PLASMA_PAYMENTID = 13;
    public const int PLASMA_PURCHASEID = 14;
    public const int PLASMA_ITEMID = 15;
    public const int PLASMA_VERIFYURL = 16;
    public const int PLASMA_PARAM1 = 17;
    public const int PLASMA_PARAM2 = 18;
    public const int PLASMA_PARAM3 = 19;
    public const int PLASMA_PURCHASEDATE = 20;
    public const int AMAZON_PRODUCTID = 21;
    public const int AMAZON_USERID = 22;
    public const int AMAZON_PURCHASETOKEN = 23;
    public const int AMAZON_REQUESTID = 24;
    public const int KDDI_TRANSACTION = 25;
    public const int KDDI_SIGNATURE = 26;
    public const int MM_ORDERID = 27;
    public const int MM_PURCHASEDATE = 28;
    public const int MBIZ_EMONEY = 29;
    public const int MBIZ_PURCHASEDATE = 30;
    public const int GOOGLEPLAY_RECEIPT = 35;
    public const int GOOGLEPLAY_SIGNATURE = 36;
    /// <summary>
    /// One more than the highest position listed above, OZSTORE_TXID at 38.
    /// </summary>
    public const int MAX_SUCCESS_STATE_VALUE = 39;


    /// <summary>
    /// Must be called before any other member, because implementations route the remaining calls
    /// through the object it creates.
    /// </summary>
    public abstract void createPlugin();
    public abstract void setCallback(IInAppCallback IinAppCallback);
    public abstract int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify);
    public abstract void iapUninitialize();
    public abstract void iapStoreStart();
    public abstract void iapStoreEnd();
    public abstract void iapRestoreItem(string hubuid);
    public abstract void iapBuyItem(string pid, int quantity, string hubuid, string orderKey);
    public abstract void iapUseTestServer();
    public abstract void iapBuyFinish();
    public abstract int iapRequestBalance(string uid);
    public abstract void iapAuthorizeLicense(ILicenseCallback licenseCallback);
    public abstract void iapSelectTarget(ISelectTargetCallback selectTargetCallback);
    public abstract void setLogged(bool b);
    public abstract void onActivityResumed();
    public abstract void onActivityPaused();
    public abstract string getVersion();
    
}
