/// <summary>
/// Holds one line item's values read from a JSON object, with every value kept inside a wrapper
/// object instead of a plain field. The first constructor pulls each value from a fixed key such as
/// "m1" or "m29" and converts it with asInt, asString, asFloat or asBool. The second copies another
/// instance property by property and then calls LoadSecond. Each property's getter and setter only
/// forward to its wrapper's val, so all reads and writes pass through the wrappers, including those
/// in the constructors.
/// </summary>
public class ItemLineData {
  /// <summary>
  /// Every wrapper is created by a field initializer, so each instance gets its own set before any
  /// constructor body runs. The constructors rely on that, since their setters write into these
  /// wrappers.
  /// </summary>
  BCryptInt __iNO = new BCryptInt (true);
  public int m_iNO {
    get {
      return __iNO.val;
    }
    set {
      __iNO.val = value;
    }
  }

  BCryptString __strID = new BCryptString (true);
  public string m_strID {
    get {
      return __strID.val;
    }
    set {
      __strID.val = value;
    }
  }

  BCryptInt __iLevel = new BCryptInt (true);
  public int m_iLevel {
    get {
      return __iLevel.val;
    }
    set {
      __iLevel.val = value;
    }
  }

  BCryptInt __iCount = new BCryptInt (true);
  public int m_iCount {
    get {
      return __iCount.val;
    }
    set {
      __iCount.val = value;
    }
  }

  BCryptFloat __fLineTension = new BCryptFloat (true);
  public float m_fLineTension {
    get {
      return __fLineTension.val;
    }
    set {
      __fLineTension.val = value;
    }
  }

  BCryptFloat __fLength = new BCryptFloat (true);
  public float m_fLength {
    get {
      return __fLength.val;
    }
    set {
      __fLength.val = value;
    }
  }

  BCryptInt __iShopOrder = new BCryptInt (true);
  public int m_iShopOrder {
    get {
      return __iShopOrder.val;
    }
    set {
      __iShopOrder.val = value;
    }
  }

  BCryptInt __iDisplayOrder = new BCryptInt (true);
  public int m_iDisplayOrder {
    get {
      return __iDisplayOrder.val;
    }
    set {
      __iDisplayOrder.val = value;
    }
  }

  BCryptString __strModel = new BCryptString (true);
  public string m_strModel {
    get {
      return __strModel.val;
    }
    set {
      __strModel.val = value;
    }
  }

  BCryptString __strIcon = new BCryptString (true);
  public string m_strIcon {
    get {
      return __strIcon.val;
    }
    set {
      __strIcon.val = value;
    }
  }

  BCryptInt __iBuyGold = new BCryptInt (true);
  public int m_iBuyGold {
    get {
      return __iBuyGold.val;
    }
    set {
      __iBuyGold.val = value;
    }
  }

  BCryptInt __iSellGold = new BCryptInt (true);
  public int m_iSellGold {
    get {
      return __iSellGold.val;
    }
    set {
      __iSellGold.val = value;
    }
  }

  BCryptInt __iBuyCash = new BCryptInt (true);
  public int m_iBuyCash {
    get {
      return __iBuyCash.val;
    }
    set {
      __iBuyCash.val = value;
    }
  }

  BCryptInt __iLineColor = new BCryptInt (true);
  public int m_iLineColor {
    get {
      return __iLineColor.val;
    }
    set {
      __iLineColor.val = value;
    }
  }

  BCryptInt __iGrade = new BCryptInt (true);
  public int m_iGrade {
    get {
      return __iGrade.val;
    }
    set {
      __iGrade.val = value;
    }
  }

  BCryptInt __iPriority = new BCryptInt (true);
  public int m_iPriority {
    get {
      return __iPriority.val;
    }
    set {
      __iPriority.val = value;
    }
  }

  BCryptBool __bEventItem = new BCryptBool (true);
  public bool m_bEventItem {
    get {
      return __bEventItem.val;
    }
    set {
      __bEventItem.val = value;
    }
  }

  /// <summary>
  /// Maps keys to properties by name, not by position: a value of 5 under "m1" ends up in m_iNO,
  /// and whatever sits under "m27" becomes m_iGrade. Changing a key string here changes which JSON
  /// field feeds that property, and reordering the lines changes nothing.
  /// </summary>
  public ItemLineData (Json.Value value) {
    m_iNO = value ["m1"].asInt ();
    m_strID = value ["m2"].asString ();
    m_iLevel = value ["m6"].asInt ();
    m_iCount = value ["m9"].asInt ();
    // The float under "m10" feeds m_fLineTension. ItemRodData reads the same key into m_fTension,
    // and "m11" into its m_fLength as here.
    m_fLineTension = value ["m10"].asFloat ();
    m_fLength = value ["m11"].asFloat ();
    m_iShopOrder = value ["m12"].asInt ();
    m_iDisplayOrder = value ["m13"].asInt ();
    m_strModel = value ["m14"].asString ();
    m_strIcon = value ["m17"].asString ();
    m_iBuyGold = value ["m19"].asInt ();
    m_iSellGold = value ["m20"].asInt ();
    m_iBuyCash = value ["m21"].asInt ();
    m_iLineColor = value ["m26"].asInt ();
    m_iGrade = value ["m27"].asInt ();
    m_iPriority = value ["m28"].asInt ();
    m_bEventItem = value ["m29"].asBool ();
  }

  /// <summary>
  /// Copies through the public properties, so each value is read from the source's wrapper and
  /// written into this instance's own wrapper. The two objects share no wrapper, so a later set on
  /// one leaves the other unchanged.
  /// </summary>
  public ItemLineData (ItemLineData data) {
    m_iNO = data.m_iNO;
    m_strID = data.m_strID;
    m_iLevel = data.m_iLevel;
    m_iCount = data.m_iCount;
    m_fLineTension = data.m_fLineTension;
    m_fLength = data.m_fLength;
    m_iShopOrder = data.m_iShopOrder;
    m_iDisplayOrder = data.m_iDisplayOrder;
    m_strModel = data.m_strModel;
    m_strIcon = data.m_strIcon;
    m_iBuyGold = data.m_iBuyGold;
    m_iSellGold = data.m_iSellGold;
    m_iBuyCash = data.m_iBuyCash;
    m_iLineColor = data.m_iLineColor;
    m_iGrade = data.m_iGrade;
    m_iPriority = data.m_iPriority;
    m_bEventItem = data.m_bEventItem;
    // LoadSecond runs only after every property has been copied; the JSON constructor does not
    // call it.
    LoadSecond ();
  }

  public void LoadSecond () {
  }
}
