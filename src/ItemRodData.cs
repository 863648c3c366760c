/// <summary>
/// Holds one rod item's values read from a JSON object, keeping each inside its own wrapper object
/// that the matching property reads and writes through val. The JSON constructor fills twenty-two
/// properties from fixed keys, and the copy constructor copies the same twenty-two and then calls
/// LoadSecond. It reads the most keys of the three item classes. These include "m1", the tension
/// and length keys "m10" and "m11", the mesh key "m15", and shop, repair and upgrade keys up to
/// "m40".
/// </summary>
public class ItemRodData {
  /// <summary>
  /// Like every wrapper here, this one is created once per instance by its initializer, so the copy
  /// constructor writes into fresh wrappers rather than into the source's.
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

  /// <summary>
  /// Read from "m10" with asFloat, the same key ItemLineData uses for m_fLineTension.
  /// </summary>
  BCryptFloat __fTension = new BCryptFloat (true);
  public float m_fTension {
    get {
      return __fTension.val;
    }
    set {
      __fTension.val = value;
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

  /// <summary>
  /// m_strMesh comes from "m15", a key that only this class reads among the item classes.
  /// </summary>
  BCryptString __strMesh = new BCryptString (true);
  public string m_strMesh {
    get {
      return __strMesh.val;
    }
    set {
      __strMesh.val = value;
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

  BCryptInt __iShopStrength = new BCryptInt (true);
  public int m_iShopStrength {
    get {
      return __iShopStrength.val;
    }
    set {
      __iShopStrength.val = value;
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

  BCryptFloat __fDamage = new BCryptFloat (true);
  public float m_fDamage {
    get {
      return __fDamage.val;
    }
    set {
      __fDamage.val = value;
    }
  }

  BCryptInt __iRepairGoldPrice = new BCryptInt (true);
  public int m_iRepairGoldPrice {
    get {
      return __iRepairGoldPrice.val;
    }
    set {
      __iRepairGoldPrice.val = value;
    }
  }

  /// <summary>
  /// m_iMaxDuration and m_bRepairable come from "m36" and "m37", right after the repair price key
  /// "m35".
  /// </summary>
  BCryptInt __iMaxDuration = new BCryptInt (true);
  public int m_iMaxDuration {
    get {
      return __iMaxDuration.val;
    }
    set {
      __iMaxDuration.val = value;
    }
  }

  BCryptBool __bRepairable = new BCryptBool (true);
  public bool m_bRepairable {
    get {
      return __bRepairable.val;
    }
    set {
      __bRepairable.val = value;
    }
  }

  BCryptInt __iUpgradeGoldPrice = new BCryptInt (true);
  public int m_iUpgradeGoldPrice {
    get {
      return __iUpgradeGoldPrice.val;
    }
    set {
      __iUpgradeGoldPrice.val = value;
    }
  }

  BCryptInt __iUpgradeCashPrice = new BCryptInt (true);
  public int m_iUpgradeCashPrice {
    get {
      return __iUpgradeCashPrice.val;
    }
    set {
      __iUpgradeCashPrice.val = value;
    }
  }

  BCryptBool __bConnectGacha = new BCryptBool (true);
  public bool m_bConnectGacha {
    get {
      return __bConnectGacha.val;
    }
    set {
      __bConnectGacha.val = value;
    }
  }

  /// <summary>
  /// Each assignment names its key explicitly, so reordering these lines changes nothing, while
  /// changing a key string redirects the property. For example, the float under "m11" becomes
  /// m_fLength and the bool under "m37" becomes m_bRepairable.
  /// </summary>
  public ItemRodData (Json.Value value) {
    m_iNO = value ["m1"].asInt ();
    m_strID = value ["m2"].asString ();
    m_iLevel = value ["m6"].asInt ();
    m_fTension = value ["m10"].asFloat ();
    m_fLength = value ["m11"].asFloat ();
    m_iShopOrder = value ["m12"].asInt ();
    m_iDisplayOrder = value ["m13"].asInt ();
    m_strModel = value ["m14"].asString ();
    m_strMesh = value ["m15"].asString ();
    m_strIcon = value ["m17"].asString ();
    m_iBuyGold = value ["m19"].asInt ();
    m_iSellGold = value ["m20"].asInt ();
    m_iBuyCash = value ["m21"].asInt ();
    // m_iShopStrength from "m24" and m_iGrade from "m30" use the same keys that ItemReelData uses
    // for the same properties.
    m_iShopStrength = value ["m24"].asInt ();
    m_iGrade = value ["m30"].asInt ();
    m_fDamage = value ["m31"].asFloat ();
    m_iRepairGoldPrice = value ["m35"].asInt ();
    m_iMaxDuration = value ["m36"].asInt ();
    m_bRepairable = value ["m37"].asBool ();
    m_iUpgradeGoldPrice = value ["m38"].asInt ();
    m_iUpgradeCashPrice = value ["m39"].asInt ();
    m_bConnectGacha = value ["m40"].asBool ();
  }

  /// <summary>
  /// Copies value by value through the properties rather than sharing wrapper objects, so a later
  /// change to the copy does not reach the source.
  /// </summary>
  public ItemRodData (ItemRodData data) {
    m_iNO = data.m_iNO;
    m_strID = data.m_strID;
    m_iLevel = data.m_iLevel;
    m_fTension = data.m_fTension;
    m_fLength = data.m_fLength;
    m_iShopOrder = data.m_iShopOrder;
    m_iDisplayOrder = data.m_iDisplayOrder;
    m_strModel = data.m_strModel;
    m_strMesh = data.m_strMesh;
    m_strIcon = data.m_strIcon;
    m_iBuyGold = data.m_iBuyGold;
    m_iSellGold = data.m_iSellGold;
    m_iBuyCash = data.m_iBuyCash;
    m_iShopStrength = data.m_iShopStrength;
    m_iGrade = data.m_iGrade;
    m_fDamage = data.m_fDamage;
    m_iRepairGoldPrice = data.m_iRepairGoldPrice;
    m_iMaxDuration = data.m_iMaxDuration;
    m_bRepairable = data.m_bRepairable;
    m_iUpgradeGoldPrice = data.m_iUpgradeGoldPrice;
    m_iUpgradeCashPrice = data.m_iUpgradeCashPrice;
    m_bConnectGacha = data.m_bConnectGacha;
    // Runs after all twenty-two properties are copied; the JSON constructor never calls it.
    LoadSecond ();
  }

  public void LoadSecond () {
  }
}
