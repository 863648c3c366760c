/// <summary>
/// Holds one level's values, read from a JSON object under keys "m1" to "m5" or copied from another
/// instance. Each value is kept in a wrapper object that the matching property reads and writes
/// through val. The copy constructor calls LoadSecond after all five values are set; the JSON
/// constructor does not.
/// </summary>
public class LevelData {
  BCryptInt __iLevel = new BCryptInt (true);
  public int m_iLevel {
    get {
      return __iLevel.val;
    }
    set {
      __iLevel.val = value;
    }
  }

  BCryptInt __iNeedExpToNextLv = new BCryptInt (true);
  public int m_iNeedExpToNextLv {
    get {
      return __iNeedExpToNextLv.val;
    }
    set {
      __iNeedExpToNextLv.val = value;
    }
  }

  BCryptString __strDiscountItemID = new BCryptString (true);
  public string m_strDiscountItemID {
    get {
      return __strDiscountItemID.val;
    }
    set {
      __strDiscountItemID.val = value;
    }
  }

  BCryptFloat __fDiscountRate = new BCryptFloat (true);
  public float m_fDiscountRate {
    get {
      return __fDiscountRate.val;
    }
    set {
      __fDiscountRate.val = value;
    }
  }

  BCryptInt __iNeedExpToThisLv = new BCryptInt (true);
  public int m_iNeedExpToThisLv {
    get {
      return __iNeedExpToThisLv.val;
    }
    set {
      __iNeedExpToThisLv.val = value;
    }
  }

  /// <summary>
  /// Keys here run consecutively: "m1" feeds m_iLevel and "m5" feeds m_iNeedExpToThisLv, so a row
  /// with "m1" set to 4 gives m_iLevel 4.
  /// </summary>
  public LevelData (Json.Value value) {
    m_iLevel = value ["m1"].asInt ();
    m_iNeedExpToNextLv = value ["m2"].asInt ();
    m_strDiscountItemID = value ["m3"].asString ();
    m_fDiscountRate = value ["m4"].asFloat ();
    m_iNeedExpToThisLv = value ["m5"].asInt ();
  }

  public LevelData (LevelData data) {
    m_iLevel = data.m_iLevel;
    m_iNeedExpToNextLv = data.m_iNeedExpToNextLv;
    m_strDiscountItemID = data.m_strDiscountItemID;
    m_fDiscountRate = data.m_fDiscountRate;
    m_iNeedExpToThisLv = data.m_iNeedExpToThisLv;
    LoadSecond ();
  }

  public void LoadSecond () {
  }
}
