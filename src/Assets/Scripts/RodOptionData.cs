/*
 * Holds one rod option row: a string key, three floats and an int order, each in a BCrypt holder
 * behind a property. Nothing is derived from these columns, so LoadSecond has an empty body.
 */
using Json;

//RodOptionData : csv datas of rod_option_data.csv.
public class RodOptionData
{
    /// <summary>
    /// Reads the five columns m1 to m5 in order. LoadSecond is not called here.
    /// </summary>
    public RodOptionData(Value value)
    {
		m_strKey							= value["m1"].asString();
		m_fBase								= value["m2"].asFloat();
		m_fAdd								= value["m3"].asFloat();
		m_fRatio							= value["m4"].asFloat();
		m_iOrder							= value["m5"].asInt();
    }

    public RodOptionData(RodOptionData data)
    {
		m_strKey							= data.m_strKey;
		m_fBase								= data.m_fBase;
		m_fAdd								= data.m_fAdd;
		m_fRatio							= data.m_fRatio;
		m_iOrder							= data.m_iOrder;
		// The copy constructor still calls LoadSecond, even though it is empty, so anything later
		// placed in it also runs for copies.
		LoadSecond();
	}

	//BCript ##############################################
	private BCryptString __strKey = new BCryptString(true);
	public string m_strKey { get{return __strKey.val;} set{__strKey.val=value;} }
	private BCryptFloat __fBase = new BCryptFloat(true);
	public float m_fBase { get{return __fBase.val;} set{__fBase.val=value;} }
	private BCryptFloat __fAdd = new BCryptFloat(true);
	public float m_fAdd { get{return __fAdd.val;} set{__fAdd.val=value;} }
	private BCryptFloat __fRatio = new BCryptFloat(true);
	public float m_fRatio { get{return __fRatio.val;} set{__fRatio.val=value;} }
	private BCryptInt __iOrder = new BCryptInt(true);
	public int m_iOrder { get{return __iOrder.val;} set{__iOrder.val=value;} }



	//second processing
    public void LoadSecond()
    {
    }
}
