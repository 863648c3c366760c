/*
 * Bridges in-app purchase calls from Unity to a native Android plugin object and turns that
 * plugin's string replies back into typed callbacks. createPlugin must run first, because every
 * public method forwards through the Java object it creates. A reply arrives as a series of
 * private single-string calls on this component: the set* methods fill static fields, then
 * sendCallback reads them, parses the tab-separated state value for its state, calls the
 * registered IInAppCallback and clears the fields. The license and target replies skip that
 * staging and go straight to the callbacks stored by iapAuthorizeLicense and iapSelectTarget.
 */
using System;
using UnityEngine;

public class C2SInAppPlugin : C2SInAppPluginInterface
{
    /// <summary>
    /// The callback targets are static, so they are shared by every instance of this component, and
    /// a later registration replaces an earlier one.
    /// </summary>
    static IInAppCallback Icb;
    static ILicenseCallback Ilicensecb;
    static ISelectTargetCallback Itargetcb;

    static ItemList[] itemList;
	static ErrorStateValue errorStateValue;

    /// <summary>
    /// Staging area for one purchase reply: the set* methods write these, sendCallback reads them,
    /// and resetSetting clears them after each dispatch.
    /// </summary>
    static string pid;
    static int quantity;
    static string uid;
    static string orderKey;
    static object stateValue;
    
    /// <summary>
    /// Null until createPlugin runs, so calling any bridged method before then throws
    /// NullReferenceException.
    /// </summary>
    private AndroidJavaObject exClass;

    public C2SInAppPlugin()
    {

    }

    public override void createPlugin()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // The GameObject's name is passed to the native side, presumably so replies can reach the
        // private methods below by name; renaming the object after creation would break that link.
        exClass = new AndroidJavaObject("com.com2us.module.inapp.unityplugin.InAppUnityPlugin", jo, gameObject.name);
    }

	public override void setCallback(IInAppCallback IinAppCallback){
		Icb = IinAppCallback;
	}

	public override int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify){
        // The int result from the native side is returned without checking, and callers decide
        // what it means.
        return exClass.Call<int>("iapInitialize", billingTarget, pids, appid, autoVerify);
	}

	public override void iapUninitialize(){
        exClass.Call("iapUninitialize");
	}

	public override void iapStoreStart(){
        exClass.Call("iapStoreStart");
	}

	public override void iapStoreEnd(){
        exClass.Call("iapStoreEnd");
	}

	public override void iapRestoreItem(string hubuid){
        exClass.Call("iapRestoreItem",hubuid);
	}

    public override void iapBuyItem(string pid, int quantity, string hubuid, string orderKey){
        exClass.Call("iapBuyItem", pid, quantity, hubuid, orderKey);
	}

    public override void iapUseTestServer(){
        exClass.Call("iapUseTestServer");
	}

    public override void iapBuyFinish()
    {
        exClass.Call("iapBuyFinish");
	}

    public override int iapRequestBalance(string uid){
        return exClass.Call<int>("iapRequestBalance",uid);
	}

    /// <summary>
    /// The callback is stored before the native call so that a reply arriving during or right after
    /// the call finds it set.
    /// </summary>
    public override void iapAuthorizeLicense(ILicenseCallback licenseCallback){
		Ilicensecb = licenseCallback;
        exClass.Call("iapAuthorizeLicense");
	}

	public override void iapSelectTarget(ISelectTargetCallback selectTargetCallback){
		Itargetcb = selectTargetCallback;
        exClass.Call("iapSelectTarget");
	}

    public override void setLogged(bool b){
        exClass.Call("setLogged", b);
	}

    public override void onActivityResumed(){
        exClass.Call("onActivityResumed");
    }

    public override void onActivityPaused(){
        exClass.Call("onActivityPaused");
	}

    public override string getVersion(){
        return exClass.Call<string>("getVersion");
	}
//////////////// for callback


    private void setPid(string _pid)
    {
        pid = _pid;
    }

    /// <summary>
    /// A null string becomes -1; any other non-numeric text makes int.Parse throw FormatException.
    /// </summary>
    private void setQuantity(string _quantity)
    {
		if(_quantity != null)
		{
	        quantity = int.Parse(_quantity);
		}
		else
		{
			quantity = -1;
		}

        if (D.L) Debug.Log("setQuantity : " + _quantity);
    }

    private void setUid(string _uid)
    {
        // A null uid is stored as the four-letter text "null", not as a null reference, so
        // downstream logging and callbacks always receive a string.
        uid = _uid;
        if (uid == null)
        {
            uid = "null";
        }

        if (D.L) Debug.Log("setUid : " + uid);
    }

    private void setOrderKey(string _orderKey)
    {
        orderKey = _orderKey;
        if (orderKey == null)
        {
            orderKey = "null";
        }
        if (D.L) Debug.Log("setOrderKey : " + orderKey);
    }

    private void setStateValue(string _stateValue)
    {
        stateValue = _stateValue;
        if (stateValue == null)
        {
            stateValue = "null";
        }

        if (D.L) Debug.Log("setStateValue : " + stateValue);
    }

    /// <summary>
    /// Dispatches on the state name using ordinal-style CompareTo equality, so names must match
    /// exactly, including case; every branch ends in resetSetting so one reply cannot leak into the
    /// next.
    /// </summary>
    private void sendCallback(string state)
    {
        if ("GET_ITEM_LIST".CompareTo(state) == 0)
        {
            // The state value is one flat tab-separated list holding four fields per product.
            string[] strTokens = ((string)stateValue).Split('\t');
            if (D.L) Debug.Log("strTokens.Length : " + strTokens.Length);

            // Integer division sizes the array; for example, eight tokens give two items and index
            // walks 0 to 7, so itemIndex ends at 2.
            itemList = new ItemList[strTokens.Length / 4]; // productID formattedString localizedTitle localizedDescription
            int itemIndex = 0;

            int index = 0;
            foreach (string strToken in strTokens)
            {
                switch (index % 4)
                {
                    case 0:
                        {
                            itemList[itemIndex] = new ItemList();
                            itemList[itemIndex].productID = strToken;
                            index++;
                            break;
                        }
                    case 1:
                        {
                            itemList[itemIndex].formattedString = strToken;
                            index++;
                            break;
                        }
                    case 2:
                        {
                            itemList[itemIndex].localizedTitle = strToken;
                            index++;
                            break;
                        }
                    case 3:
                        {
                            itemList[itemIndex].localizedDescription = strToken;
                            itemIndex++;
                            index++;
                            break;
                        }

                    default:
                        break;
                }
            }

            // On this path quantity is reused to carry the number of parsed items instead of a
            // purchase quantity.
            quantity = itemIndex;
            stateValue = itemList;
            if (stateValue == null)
            {
                stateValue = "stateValue null";
            }
            Icb.GET_ITEM_LIST(pid, quantity, uid, orderKey, stateValue);
            resetSetting();
        }
        else if ("BUY_SUCCESS".CompareTo(state) == 0)
		{
            // Success and restore states hand the callback a string array whose positions match
            // the index constants in C2SInAppPluginInterface.
            stateValue = ((string)stateValue).Split('\t');
			Icb.BUY_SUCCESS(pid, quantity, uid, orderKey, stateValue);
            resetSetting();

		}else if ("BUY_FAILED".CompareTo(state) == 0){

            // Tokens are read in order as code, value and message; fewer than three leave the
            // missing fields at their string.Empty defaults.
            string[] strTokens = ((string)stateValue).Split('\t');
			errorStateValue = new ErrorStateValue();

            int index = 0;
            foreach (string strToken in strTokens)
            {
                switch (index)
                {
                    case 0:
                        {
                            errorStateValue.errorCode = strToken;
                            index++;
                            break;
                        }
                    case 1:
                        {
                            errorStateValue.errorValue = strToken;
                            index++;
                            break;
                        }
                    case 2:
						{
							errorStateValue.errorMsg = strToken;
                            index++;
                            break;
                        }

                    // Once index reaches 3 it stops advancing, so every extra token lands here and
                    // is ignored.
                    default:
                        break;
                }
            }

            stateValue = errorStateValue;
            if (stateValue == null)
            {
                stateValue = "stateValue null";
            }

			Icb.BUY_FAILED(pid, quantity, uid, orderKey, stateValue);
            resetSetting();

		}else if ("BUY_CANCELED".CompareTo(state) == 0){
			// Cancel is the only branch that passes the state value on as the raw string, without
			// splitting it.
			Icb.BUY_CANCELED(pid, quantity, uid, orderKey, stateValue);
            resetSetting();
        }
		else if ("RESTORE_SUCCESS".CompareTo(state) == 0)
		{
            stateValue = ((string)stateValue).Split('\t');
			Icb.RESTORE_SUCCESS(pid, quantity, uid, orderKey, stateValue);
            resetSetting();
        }else{
            // Unknown state names are dropped, and only the staged fields are cleared.
            resetSetting();
        }


	}

    /// <summary>
    /// quantity is reset to 0, unlike the -1 that setQuantity stores for a null input.
    /// </summary>
    private void resetSetting() {
        pid = null;
        quantity = 0;
        uid = null;
        orderKey = null;
        stateValue = null;
    }

    /// <summary>
    /// The parameter hides the static stateValue field, so license replies never touch the staged
    /// purchase data.
    /// </summary>
    private void setAUTHORIZE_LICENSE_SUCCESS(string stateValue)
    {
        Ilicensecb.AUTHORIZE_LICENSE_SUCCESS(stateValue);
	}
	
	private void setAUTHORIZE_LICENSE_FAILED(string stateValue)
    {
		Ilicensecb.AUTHORIZE_LICENSE_FAILED(stateValue);
	}
	private void setTARGETING_SUCCESS(string target)
    {
		// The target text must be an integer such as "8", or int.Parse throws before the callback
		// runs.
		Itargetcb.TARGETING_SUCCESS(int.Parse(target));
    }

	private void setTARGETING_FAILED(string error)
    {
		Itargetcb.TARGETING_FAILED(int.Parse(error));
    }
}
