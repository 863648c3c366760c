/*
 * Receives in-app purchase, license and billing-target callbacks and keeps process-wide store
 * state in static fields: the loaded product list and flags for store initialization, item loading
 * and use of the LebiBilling target. Target selection drives initialization: TARGETING_SUCCESS or
 * TARGETING_FAILED calls iapInitialize on the shared plugin and marks the store as initialized,
 * and the item list reply later fills s_items. Purchase outcomes are logged field by field and
 * then passed to delegates that game code registers. A failure with errorValue "-1994" is turned
 * into a LebiBilling target selection instead of a failure report.
 */
using UnityEngine;

public class InAppCallBack : IInAppCallback, ILicenseCallback, ISelectTargetCallback
{
    /// <summary>
    /// Delegates that game code sets to learn purchase outcomes; each one is called only when it is
    /// non-null, and a later Set call replaces the earlier one.
    /// </summary>
    public delegate void DelegateBuySuccess(string product_id, string[] args);
    public delegate void DelegateBuySuccessIOS(string product_id, int quantity, string transaction_id);
    public delegate void DelegateBuyFailed();
    public delegate void DelegateBuyCancel();

    private DelegateBuySuccess m_delBuySuccess;
    private DelegateBuySuccessIOS m_delBuySuccessIOS;
    private DelegateBuyFailed m_delBuyFailed;
    private DelegateBuyCancel m_delBuyCancel;


    /// <summary>
    /// Shared by all instances; it is null until StartReady or an item list reply assigns it.
    /// </summary>
    private static ItemList[] s_items = null;

    public static bool IsStoreInit
    {
        get { return b_storeInit; }
    }
    public static bool IsItemLoadedComplete
    {
        get { return b_itemLoadComplete; }
    }
    /// <summary>
    /// Becomes true as soon as StartReady assigns an empty array, before any product arrives, so
    /// IsItemLoadedComplete is the flag that reports an actual item list reply.
    /// </summary>
    public static bool IsItemLoaded
    {
        get { return s_items != null; }
    }
    public static bool IsLebi
    {
        get { return b_lebiUse; }
    }
    public static void StartReady()
    {
        if (D.L) Debug.Log("InAppCallBack: StartReady");
        s_items = new ItemList[0];
    }

    /// <summary>
    /// Linear search by exact productID match; it returns null and logs an error when nothing
    /// matches or when no list has been assigned yet.
    /// </summary>
    public static ItemList FindInAppItem(string product_id)
    {
        if (D.L) Debug.Log("FindInAppItem id: " + product_id);
        if (s_items != null)
        {
            foreach (ItemList item in s_items)
            {
                if (D.L) Debug.Log("items id: " + item.productID);
                if (item.productID != product_id) continue;
                return item;
            }
        }

        if (D.L) Debug.LogError("InAppCallBack.FindInAppItem: not found id=" + product_id);
        return null;
    }
    public void SetBuySuccessDelegate(DelegateBuySuccess delBuySuccess)
    {
        m_delBuySuccess = delBuySuccess;
    }
    public void SetBuySuccessDelegateIOS(DelegateBuySuccessIOS delBuySuccessIOS)
    {
        m_delBuySuccessIOS = delBuySuccessIOS;
    }
    public void SetBuyFailedDelegate(DelegateBuyFailed delBuyFailed)
    {
        m_delBuyFailed = delBuyFailed;
    }
    public void SetBuyCancelDelegate(DelegateBuyCancel delBuyCancel)
    {
        m_delBuyCancel = delBuyCancel;
    }


    //IInAppCallback: ここから

    public void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, object stateValue)
    {
        if (D.L) Debug.Log("GET_ITEM_LIST enter");

        // Relies on the bridge passing an ItemList array here; any other object type throws
        // InvalidCastException.
        s_items = (ItemList[])stateValue;
        b_itemLoadComplete = true;
    }

    public void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
    {
        if (D.L) Debug.Log("InAppCallBack.BUY_SUCCESS: pid=" + pid + ", quantity=" + quantity + ", hubuid=" + hubuid + ", orderKey=" + orderKey);
        // The array is the tab-split success reply, so its positions follow the index constants in
        // C2SInAppPluginInterface.
        string[] stateValues = ((string[])stateValue);
        if (D.L) Debug.Log("SuccessStateValue: count=" + stateValues.Length);
        for (int i = 0; i < stateValues.Length; i++)
        {
            if (D.L) Debug.Log(string.Format("{0} : {1}", i, stateValues[i]));
        }


        // Position 0 holds the billing target number, for example "10" for AmazonBilling, which
        // selects the case below; non-numeric text throws FormatException.
        int marketNumber = int.Parse(stateValues[0]);

        // Each case only logs the positions that belong to its target, and an unlisted target is
        // not an error.
        switch (marketNumber)
        {
            case C2SInAppPluginInterface.TstoreBilling:
                if (D.L) Debug.Log("stateValue TSTORE_TID : " + stateValues[4]);
                break;
            case C2SInAppPluginInterface.ollehMarketBilling:
                if (D.L) Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + stateValues[6]);
                if (D.L) Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + stateValues[7]);
                break;
            case C2SInAppPluginInterface.OZstoreBilling:
                if (D.L) Debug.Log("stateValue OZSTORE_DATELOCAL : " + stateValues[8]);
                break;
            case C2SInAppPluginInterface.ThirdPartyBilling:
                if (D.L) Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + stateValues[9]);
                break;
            case C2SInAppPluginInterface.qiipBilling:
                if (D.L) Debug.Log("stateValue QIIP_DATELOCAL : " + stateValues[10]);
                break;
            case C2SInAppPluginInterface.HamiBilling:
                if (D.L) Debug.Log("stateValue HAMI_DATELOCAL : " + stateValues[11]);
                break;
            case C2SInAppPluginInterface.LebiBilling:
                if (D.L) Debug.Log("stateValue LEBI_BILLINGNUM : " + stateValues[12]);
                break;
            case C2SInAppPluginInterface.PlasmaBilling:
                if (D.L) Debug.Log("stateValue PLASMA_PAYMENTID : " + stateValues[13]);
                if (D.L) Debug.Log("stateValue PLASMA_PURCHASEID : " + stateValues[14]);
                if (D.L) Debug.Log("stateValue PLASMA_ITEMID : " + stateValues[15]);
                if (D.L) Debug.Log("stateValue PLASMA_VERIFYURL : " + stateValues[16]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM1 : " + stateValues[17]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM2 : " + stateValues[18]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM3 : " + stateValues[19]);
                break;
            case C2SInAppPluginInterface.AmazonBilling:
                if (D.L) Debug.Log("stateValue AMAZON_PRODUCTID : " + stateValues[21]);
                if (D.L) Debug.Log("stateValue AMAZON_USERID : " + stateValues[22]);
                if (D.L) Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + stateValues[23]);
                if (D.L) Debug.Log("stateValue AMAZON_REQUESTID : " + stateValues[24]);
                break;
            case C2SInAppPluginInterface.KDDIBilling:
                if (D.L) Debug.Log("stateValue KDDI_TRANSACTION : " + stateValues[25]);
                if (D.L) Debug.Log("stateValue KDDI_SIGNATURE : " + stateValues[26]);
                break;
            case C2SInAppPluginInterface.MMBilling:
                if (D.L) Debug.Log("stateValue MM_ORDERID : " + stateValues[27]);
                if (D.L) Debug.Log("stateValue MM_PURCHASEDATE : " + stateValues[28]);
                break;
        }

        // The success delegate receives the whole array, so the handler can read target-specific
        // positions itself.
        if (m_delBuySuccess != null) m_delBuySuccess.Invoke(pid, stateValues);
    }

    public void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
    {
        if (D.L) Debug.Log("InAppCallBack.BUY_FAILED");

        if (D.L) Debug.Log("PID : " + pid);
        if (D.L) Debug.Log("quantity : " + quantity);
        if (D.L) Debug.Log("hubuid : " + hubuid);
        if (D.L) Debug.Log("orderKey : " + orderKey);
		// Fields the failure reply did not supply are empty strings, not null.
		ErrorStateValue errorStateValue = (ErrorStateValue)stateValue;

        if (D.L) Debug.Log("stateValue errorCode : " + errorStateValue.errorCode);
        if (D.L) Debug.Log("stateValue errorValue : " + errorStateValue.errorValue);
		if (D.L) Debug.Log("stateValue errorMsg : " + errorStateValue.errorMsg);


        //Error: "-1994"=ユーザ国商品国不一致(ドイツユーザが日本でBillingを呼んだ等)
        if (errorStateValue.errorValue == "-1994")
        {
            // 8 equals C2SInAppPluginInterface.LebiBilling, so this marks LebiBilling use and
            // calls iapInitialize again, and the return skips the failure delegate; the purchase
            // itself is not reissued here.
            TARGETING_SUCCESS(8); //Lebiにしてリトライ
            return;
        }

        if (m_delBuyFailed != null) m_delBuyFailed.Invoke();
	}

    public void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
    {
        if (D.L) Debug.Log("InAppCallBack.BUY_CANCELED");

        if (D.L) Debug.Log("PID : " + pid);
        if (D.L) Debug.Log("quantity : " + quantity);
        if (D.L) Debug.Log("hubuid : " + hubuid);
        if (D.L) Debug.Log("orderKey : " + orderKey);
        if (D.L) Debug.Log("stateValue : " + stateValue);

        // Cancel handlers receive no details; pid and the other values are only logged.
        if (m_delBuyCancel != null) m_delBuyCancel.Invoke();
	}

    public void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
    {
        if (D.L) Debug.Log("InAppCallBack.RESTORE_SUCCESS");

        if (D.L) Debug.Log("PID : " + pid);
        if (D.L) Debug.Log("quantity : " + quantity);
        if (D.L) Debug.Log("hubuid : " + hubuid);
        if (D.L) Debug.Log("orderKey : " + orderKey);
        // Uses the same array layout as BUY_SUCCESS.
        string[] stateValues = ((string[])stateValue);

        if (D.L) Debug.Log("stateValue MARKET_NAME : " + stateValues[1]);

        int marketNumber = int.Parse(stateValues[0]);


        switch (marketNumber)
        {
            case C2SInAppPluginInterface.TstoreBilling:
                if (D.L) Debug.Log("stateValue TSTORE_TID : " + stateValues[4]);
                break;
            case C2SInAppPluginInterface.ollehMarketBilling:
                if (D.L) Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + stateValues[6]);
                if (D.L) Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + stateValues[7]);
                break;
            case C2SInAppPluginInterface.OZstoreBilling:
                if (D.L) Debug.Log("stateValue OZSTORE_DATELOCAL : " + stateValues[8]);
                break;
            case C2SInAppPluginInterface.ThirdPartyBilling:
                if (D.L) Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + stateValues[9]);
                break;
            case C2SInAppPluginInterface.qiipBilling:
                if (D.L) Debug.Log("stateValue QIIP_DATELOCAL : " + stateValues[10]);
                break;
            case C2SInAppPluginInterface.HamiBilling:
                if (D.L) Debug.Log("stateValue HAMI_DATELOCAL : " + stateValues[11]);
                break;
            case C2SInAppPluginInterface.LebiBilling:
                if (D.L) Debug.Log("stateValue LEBI_BILLINGNUM : " + stateValues[12]);
                break;
            case C2SInAppPluginInterface.PlasmaBilling:
                if (D.L) Debug.Log("stateValue PLASMA_PAYMENTID : " + stateValues[13]);
                if (D.L) Debug.Log("stateValue PLASMA_PURCHASEID : " + stateValues[14]);
                if (D.L) Debug.Log("stateValue PLASMA_ITEMID : " + stateValues[15]);
                if (D.L) Debug.Log("stateValue PLASMA_VERIFYURL : " + stateValues[16]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM1 : " + stateValues[17]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM2 : " + stateValues[18]);
                if (D.L) Debug.Log("stateValue PLASMA_PARAM3 : " + stateValues[19]);
                break;
            case C2SInAppPluginInterface.AmazonBilling:
                if (D.L) Debug.Log("stateValue AMAZON_PRODUCTID : " + stateValues[21]);
                if (D.L) Debug.Log("stateValue AMAZON_USERID : " + stateValues[22]);
                if (D.L) Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + stateValues[23]);
                if (D.L) Debug.Log("stateValue AMAZON_REQUESTID : " + stateValues[24]);
                break;
            case C2SInAppPluginInterface.KDDIBilling:
                if (D.L) Debug.Log("stateValue KDDI_TRANSACTION : " + stateValues[25]);
                if (D.L) Debug.Log("stateValue KDDI_SIGNATURE : " + stateValues[26]);
                break;
            case C2SInAppPluginInterface.MMBilling:
                if (D.L) Debug.Log("stateValue MM_ORDERID : " + stateValues[27]);
                if (D.L) Debug.Log("stateValue MM_PURCHASEDATE : " + stateValues[28]);
                break;
        }

        // Restore calls iapBuyFinish on the shared plugin instead of using a delegate, so game
        // code is not told about restored items.
        PluginManager.Instance.InAppPlugIn.iapBuyFinish();
    }


    //ILicenseCallback
    public void AUTHORIZE_LICENSE_SUCCESS(object stateValue)
    {
        // License results are only logged and do not change any state.
        if (D.L) Debug.Log("InAppCallBack.AUTHORIZE_LICENSE_SUCCESS " + stateValue);
    }

    public void AUTHORIZE_LICENSE_FAILED(object stateValue)
    {
        if (D.L) Debug.Log("InAppCallBack.AUTHORIZE_LICENSE_FAILED " + stateValue);
    }


    //ISelectTargetCallback
    private static bool b_lebiUse = false;
    /// <summary>
    /// Once set to true, none of these flags is ever reset in this class.
    /// </summary>
    private static bool b_storeInit = false;
    private static bool b_itemLoadComplete = false;
    /// <summary>
    /// target is the billing target number chosen natively, or 8 when forced after a "-1994"
    /// purchase failure.
    /// </summary>
    public void TARGETING_SUCCESS(int target)
    {
        if (D.L) Debug.Log("InAppCallBack.TARGETING_SUCCESS " + target);

        if(target==C2SInAppPluginInterface.LebiBilling) {
            //Lebi利用時に作成ユーザを記録
            b_lebiUse = true;

            // The target number is recorded as text, for example "8".
            UserInfo.Instance.AppendFirstEnter(target.ToString());

        }

        // The test server switch is applied before iapInitialize, because the initialization call
        // follows it.
        if(PluginCommonSetting.UseTestInAppServer)
        {
            PluginManager.Instance.InAppPlugIn.iapUseTestServer();
        }

        if(PluginManager.Instance != null)
        {
            int resultInAppInit;

            // IsLebi reads the static flag, which stays true after any earlier LebiBilling
            // selection, so later selections of other targets also initialize with a null product
            // list.
            if (IsLebi) {
                if (D.L) Debug.Log("inapp select target google cn : lebi");
                if (D.L) Debug.Log("inapp billing target : " + target);
                resultInAppInit = PluginManager.Instance.InAppPlugIn.iapInitialize(target, null, PluginInfo.InAppGroupID, false);

            } else {

                if (D.L) Debug.Log("inapp select target google cn : google");
                if (D.L) Debug.Log("inapp billing target : " + target);
                resultInAppInit = PluginManager.Instance.InAppPlugIn.iapInitialize(target, PluginInfo.InAppList, PluginInfo.InAppGroupID, false);
                if (D.L) Debug.Log("inapp iapInitialize ret:" + resultInAppInit);

            }

            // Set whatever number iapInitialize returns; the result only goes to the log.
            b_storeInit = true;
            
        }

    }

	/// <summary>
	/// When target selection fails, the store is initialized with the configured
	/// PluginInfo.InAppStoreID and the full product list.
	/// </summary>
	public void TARGETING_FAILED(int error)
    {
        if (D.L) Debug.Log("InAppCallBack.TARGETING_FAILED " + error);

        if(PluginManager.Instance != null)
        {
            if(PluginCommonSetting.UseTestInAppServer)
            {
                PluginManager.Instance.InAppPlugIn.iapUseTestServer();
            }

            int resultInAppInit = PluginManager.Instance.InAppPlugIn.iapInitialize(PluginInfo.InAppStoreID, PluginInfo.InAppList, PluginInfo.InAppGroupID, false);
        }

        // Set even when no PluginManager instance exists and no initialization ran.
        b_storeInit = true;
    }



}
