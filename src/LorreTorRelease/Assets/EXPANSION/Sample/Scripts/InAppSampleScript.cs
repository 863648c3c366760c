/*
 * Builds a test screen of six stacked IMGUI buttons that drive an in-app purchase plugin, and logs
 * the results the plugin sends back. Start adds the plugin component to this GameObject and
 * registers one InAppCB instance as its callback, so Start must run before any button is pressed.
 * OnGUI calls one plugin method per button. Results come back through the InAppCB methods. The
 * plugin reference is static, so the nested callback class can reach it to finish a purchase.
 */
using UnityEngine;
using System;

public class InAppSampleScript : MonoBehaviour
{
    /// <summary>
    /// Static fields are initialized before instance ones, so btnX can use screenW and btnWidth
    /// even though they are declared below. For a 1920x1080 screen, btnX = 1920/2 - 150/2 = 885 and
    /// btnY = 1920/6 - 50 = 270.
    /// </summary>
    private int btnX = screenW / 2 - btnWidth / 2;
    private int btnY = screenH / 6 - btnHeight;

    private const int btnNum = 6;
    /// <summary>
    /// screenW and screenH both take the larger screen dimension, so the layout uses the same value
    /// in portrait and landscape. They are read once, when the class is first used, so a later
    /// resize or rotation does not move the buttons.
    /// </summary>
    private static int screenW = (Screen.width > Screen.height) ? Screen.width : Screen.height;
    private static int screenH = (Screen.height > Screen.width) ? Screen.height : Screen.width;
    private static int btnWidth = 150;
    private static int btnHeight = 50;
    /// <summary>
    /// Static so that InAppCB, a nested class with no reference to this component, can call
    /// iapBuyFinish on the same plugin.
    /// </summary>
    private static C2SInAppPlugin inAppPlugin;

    /// <summary>
    /// A single InAppCB handles all callbacks. The same object is passed to setCallback,
    /// iapSelectTarget and iapAuthorizeLicense.
    /// </summary>
    private InAppCB inappcb;

    void Start()
    {
        // The callback object is created before the plugin so that it can be registered right
        // after createPlugin.
        inappcb = new InAppCB();

        // The component is added here and not assigned in the inspector. Every other plugin call
        // in this class comes after createPlugin.
        inAppPlugin = gameObject.AddComponent<C2SInAppPlugin>();
        inAppPlugin.createPlugin();
        inAppPlugin.setCallback((IInAppCallback)inappcb);
        inAppPlugin.setLogged(true);
        if (D.L) Debug.Log("setLog true" + inAppPlugin.getVersion());

    }

    void Update()
    {
    }

    void OnApplicationPause(bool isPause)
    {
    }

	/// <summary>
	/// Each button sits exactly one height below the previous one, with no gap. With btnY = 270 and
	/// height 50, index 2 gives 270 + 50*2 = 370.
	/// </summary>
	private int computePosY(int i)
    {
		return (btnY + btnHeight * i);
	}

    /// <summary>
    /// IMGUI can call OnGUI several times per frame. btnIndex restarts at 0 on each call, so every
    /// button gets the same row each time, and GUI.Button returns true only on the pass that
    /// handles the click.
    /// </summary>
    void OnGUI()
    {
        string test = "com.galrarex.acefishing.normal.freefull.google.global.android.common";
        int btnIndex = 0;
        // btnIndex++ passes the current index and then advances it, so the six buttons take rows 0
        // to 5 in the order written.
        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "SelectTarget"))
        {
            if (D.L) Debug.Log("setLog true");
            inAppPlugin.setLogged(true);
            if (D.L) Debug.Log("SelectTarget");
            inAppPlugin.iapSelectTarget(inappcb);
        }

        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "AuthorizeLicense"))
        {
            if (D.L) Debug.Log("AuthorizeLicense");
            inAppPlugin.iapAuthorizeLicense(inappcb);
        }

        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "initialize"))
        {
            if (D.L) Debug.Log("initialize");
            inAppPlugin.setLogged(true);

            // This list holds the only product id registered here. It matches the "steps" id
            // bought by the iapBuyItem button below.
            string[] productIdSet = { "steps" };


            // iapUseTestServer is called before iapInitialize, so the test-server choice is
            // already in place when initialization starts.
            inAppPlugin.iapUseTestServer();

            // The integer result is only logged. Nothing in this class checks it or blocks the
            // other buttons when it fails.
            int isInitialize = inAppPlugin.iapInitialize(15, productIdSet, "com.galrarex.Fishing", true);
            if (D.L) Debug.Log("isInitialize? : " + isInitialize);
        }

        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "iapStoreStart"))
        {
            if (D.L) Debug.Log("iapStoreStart");
            inAppPlugin.iapStoreStart();
        }

        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "iapBuyItem"))
        {
            if (D.L) Debug.Log("iapBuyItem");
            // Appending DateTime.Now.Ticks (100-nanosecond units) gives each press its own order
            // key. Two presses would need the same tick to collide.
            var orderKey = "com.galrarex.mi.acefishing.normal.freefull.google.global.ios.universal.cash01.orderkey/";
            orderKey += System.DateTime.Now.Ticks.ToString();
            // Buys one unit of "steps" for the current UserInfo.HubUID. The outcome arrives later
            // through BUY_SUCCESS, BUY_FAILED or BUY_CANCELED.
            inAppPlugin.iapBuyItem("steps", 1, UserInfo.HubUID.ToString(), orderKey);
        }

        if (GUI.Button(new Rect(btnX, computePosY(btnIndex++), btnWidth, btnHeight), "Exit"))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// One object implements the purchase, license and targeting callback interfaces, so it can
    /// serve every plugin entry point used above.
    /// </summary>
    class InAppCB : IInAppCallback, ILicenseCallback, ISelectTargetCallback
    {
        public InAppCB()
        {}
        public void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, System.Object stateValue)
        {
            if (D.L) Debug.Log("GET_ITEM_LIST");
            // stateValue must be an ItemList[] here. Any other type throws InvalidCastException,
            // and a null array throws when Length is read.
            ItemList[] itemList = (ItemList[])stateValue;

            for (int i = 0; i < itemList.Length; i++)
            {
                if (D.L) Debug.Log("==========itemList[" + i + "]==========");
                if (D.L) Debug.Log("pid      : " + itemList[i].productID);
                if (D.L) Debug.Log("price    : " + itemList[i].formattedString);
                if (D.L) Debug.Log("itemname : " + itemList[i].localizedTitle);
                if (D.L) Debug.Log("itemdiv  : " + itemList[i].localizedDescription);
            }
        }

        public void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, System.Object stateValue)
        {
            if (D.L) Debug.Log("BUY_SUCCESS");
            if (D.L) Debug.Log("PID : " + pid);
            if (D.L) Debug.Log("quantity : " + quantity);
            if (D.L) Debug.Log("hubuid : " + hubuid);
            if (D.L) Debug.Log("orderKey : " + orderKey);
            // stateValue is a string[]. Index 0 holds a numeric store code and index 1 holds a
            // market name. Each store writes its own fields at fixed indices, so the array needs
            // at least 29 entries for code 12.
            string[] param = (string[])stateValue;

            if (D.L) Debug.Log("stateValue MARKET_NAME : " + param[1]);

            // int.Parse throws FormatException if param[0] is not numeric. For example, "3"
            // selects the case that logs param[6] and param[7].
            switch (int.Parse(param[0]))
            {
                case 2:
                    if (D.L) Debug.Log("stateValue TSTORE_TID : " + param[4]);
                    break;
                case 3:
                    if (D.L) Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + param[6]);
                    if (D.L) Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + param[7]);

                    break;
                case 4:
                    if (D.L) Debug.Log("stateValue OZSTORE_DATELOCAL : " + param[8]);
                    break;
                case 5:
                    if (D.L) Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + param[9]);
                    break;
                case 6:
                    if (D.L) Debug.Log("stateValue QIIP_DATELOCAL : " + param[10]);
                    break;
                case 7:
                    if (D.L) Debug.Log("stateValue HAMI_DATELOCAL : " + param[11]);
                    break;
                case 8:
                    if (D.L) Debug.Log("stateValue LEBI_BILLINGNUM : " + param[12]);
                    break;
                case 9:

                    if (D.L) Debug.Log("stateValue PLASMA_PAYMENTID : " + param[13]);
                    if (D.L) Debug.Log("stateValue PLASMA_PURCHASEID : " + param[14]);
                    if (D.L) Debug.Log("stateValue PLASMA_ITEMID : " + param[15]);
                    if (D.L) Debug.Log("stateValue PLASMA_VERIFYURL : " + param[16]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM1 : " + param[17]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM2 : " + param[18]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM3 : " + param[19]);
                    break;
                case 10:

                    if (D.L) Debug.Log("stateValue AMAZON_PRODUCTID : " + param[21]);
                    if (D.L) Debug.Log("stateValue AMAZON_USERID : " + param[22]);
                    if (D.L) Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + param[23]);
                    if (D.L) Debug.Log("stateValue AMAZON_REQUESTID : " + param[24]);
                    break;
                case 11:
                    if (D.L) Debug.Log("stateValue KDDI_TRANSACTION : " + param[25]);
                    if (D.L) Debug.Log("stateValue KDDI_SIGNATURE : " + param[26]);
                    break;
                case 12:
                    if (D.L) Debug.Log("stateValue MM_ORDERID : " + param[27]);
                    if (D.L) Debug.Log("stateValue MM_PURCHASEDATE : " + param[28]);
                    break;
                // Codes outside 2 to 12 log only the market name.
                default:
                    break;
            }
            // Called after every successful purchase, whatever the store code, and only after the
            // switch has read the fields.
            inAppPlugin.iapBuyFinish();
        }

        public void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, System.Object stateValue)
        {
            if (D.L) Debug.Log("BUY_FAILED");
            if (D.L) Debug.Log("PID : " + pid);
            if (D.L) Debug.Log("quantity : " + quantity);
            if (D.L) Debug.Log("hubuid : " + hubuid);
            if (D.L) Debug.Log("orderKey : " + orderKey);
            // For a failed purchase, stateValue must be an ErrorStateValue. A string[] like the
            // one on success would throw InvalidCastException here.
            ErrorStateValue param = (ErrorStateValue)stateValue;
            if (D.L) Debug.Log("stateValue errorCode : " + param.errorCode);
            if (D.L) Debug.Log("stateValue errorValue : " + param.errorValue);
            if (D.L) Debug.Log("stateValue errorMsg : " + param.errorMsg);

        }

        /// <summary>
        /// stateValue is concatenated without a cast, so any type works here, and null logs as an
        /// empty string.
        /// </summary>
        public void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, System.Object stateValue)
        {
            if (D.L) Debug.Log("BUY_CANCELED");
            if (D.L) Debug.Log("PID : " + pid);
            if (D.L) Debug.Log("quantity : " + quantity);
            if (D.L) Debug.Log("hubuid : " + hubuid);
            if (D.L) Debug.Log("orderKey : " + orderKey);
            if (D.L) Debug.Log("stateValue : " + stateValue);
        }

        public void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, System.Object stateValue)
        {
            if (D.L) Debug.Log("RESTORE_SUCCESS");
            if (D.L) Debug.Log("PID : " + pid);
            if (D.L) Debug.Log("quantity : " + quantity);
            if (D.L) Debug.Log("hubuid : " + hubuid);
            if (D.L) Debug.Log("orderKey : " + orderKey);

            // Uses the same string[] layout and store-code switch as BUY_SUCCESS, but it does not
            // call iapBuyFinish.
            string[] param = (string[])stateValue;

            if (D.L) Debug.Log("stateValue MARKET_NAME : " + param[1]);

            switch (int.Parse(param[0]))
            {
                case 2:
                    if (D.L) Debug.Log("stateValue TSTORE_TID : " + param[4]);
                    break;
                case 3:
                    if (D.L) Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + param[6]);
                    if (D.L) Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + param[7]);

                    break;
                case 4:
                    if (D.L) Debug.Log("stateValue OZSTORE_DATELOCAL : " + param[8]);
                    break;
                case 5:
                    if (D.L) Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + param[9]);
                    break;
                case 6:
                    if (D.L) Debug.Log("stateValue QIIP_DATELOCAL : " + param[10]);
                    break;
                case 7:
                    if (D.L) Debug.Log("stateValue HAMI_DATELOCAL : " + param[11]);
                    break;
                case 8:
                    if (D.L) Debug.Log("stateValue LEBI_BILLINGNUM : " + param[12]);
                    break;
                case 9:

                    if (D.L) Debug.Log("stateValue PLASMA_PAYMENTID : " + param[13]);
                    if (D.L) Debug.Log("stateValue PLASMA_PURCHASEID : " + param[14]);
                    if (D.L) Debug.Log("stateValue PLASMA_ITEMID : " + param[15]);
                    if (D.L) Debug.Log("stateValue PLASMA_VERIFYURL : " + param[16]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM1 : " + param[17]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM2 : " + param[18]);
                    if (D.L) Debug.Log("stateValue PLASMA_PARAM3 : " + param[19]);
                    break;
                case 10:

                    if (D.L) Debug.Log("stateValue AMAZON_PRODUCTID : " + param[21]);
                    if (D.L) Debug.Log("stateValue AMAZON_USERID : " + param[22]);
                    if (D.L) Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + param[23]);
                    if (D.L) Debug.Log("stateValue AMAZON_REQUESTID : " + param[24]);
                    break;
                case 11:
                    if (D.L) Debug.Log("stateValue KDDI_TRANSACTION : " + param[25]);
                    if (D.L) Debug.Log("stateValue KDDI_SIGNATURE : " + param[26]);
                    break;
                case 12:
                    if (D.L) Debug.Log("stateValue MM_ORDERID : " + param[27]);
                    if (D.L) Debug.Log("stateValue MM_PURCHASEDATE : " + param[28]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The license results are only logged. stateValue is concatenated without a cast.
        /// </summary>
        public void AUTHORIZE_LICENSE_SUCCESS(object stateValue)
        {
            if (D.L) Debug.Log("AUTHORIZE_LICENSE_SUCCESS " + stateValue);
        }
        public void AUTHORIZE_LICENSE_FAILED(object stateValue)
        {
            if (D.L) Debug.Log("AUTHORIZE_LICENSE_FAILED " + stateValue);
        }
        /// <summary>
        /// The targeting callbacks receive plain integers and only log them.
        /// </summary>
        public void TARGETING_SUCCESS(int target)
        {
            if (D.L) Debug.Log("TARGETING_SUCCESS " + target);
        }
        public void TARGETING_FAILED(int error)
        {
            if (D.L) Debug.Log("TARGETING_FAILED " + error);
        }
    }
}
