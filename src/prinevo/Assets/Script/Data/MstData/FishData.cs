/*
 * Holds one fish row of master data; each column sits in a BCrypt wrapper created with true and is
 * exposed through a property that reads or writes the wrapper's val. A row is built either from a
 * Json.Value, read by keys between m1 and m59 with some numbers skipped, or by copying another
 * FishData through its properties. m_arrCategory is derived from m_strCategory by LoadSecond,
 * which the copy constructor calls and the Json.Value constructor does not, so a row built from
 * JSON keeps a null list until LoadSecond runs.
 */
using UnityEngine;

/// <summary>
/// There is no parameterless constructor, so every instance comes from one of the two constructors
/// below. A wrapper field added here but not created in both constructors would make its property
/// throw NullReferenceException on first use.
/// </summary>
public class FishData
{
    /// <summary>
    /// Each column follows one pattern: a private wrapper field with a double underscore and a
    /// public m_ property of the plain type that goes straight to the wrapper's val, so callers
    /// never handle the wrapper itself.
    /// </summary>
    private BCryptInt __iNO;
    public int m_iNO
    {
        get
        {
            return __iNO.val;
        }
        set
        {
            __iNO.val = value;
        }
    }
    /// <summary>
    /// String columns pair a BCryptString with a string property and are read with asString; this
    /// one comes from key m2, right after the number in m1.
    /// </summary>
    private BCryptString __strID;
    public string m_strID
    {
        get
        {
            return __strID.val;
        }
        set
        {
            __strID.val = value;
        }
    }
    /// <summary>
    /// Float columns pair a BCryptFloat with a float property and are read with asFloat. Adding a
    /// column means changing the field, the property, both constructors' creation lists, the JSON
    /// read and the copy list together.
    /// </summary>
    private BCryptFloat __fMaxLength;
    public float m_fMaxLength
    {
        get
        {
            return __fMaxLength.val;
        }
        set
        {
            __fMaxLength.val = value;
        }
    }
    private BCryptFloat __fHalfWidthRatio;
    public float m_fHalfWidthRatio
    {
        get
        {
            return __fHalfWidthRatio.val;
        }
        set
        {
            __fHalfWidthRatio.val = value;
        }
    }
    private BCryptFloat __fHalfHeightRatio;
    public float m_fHalfHeightRatio
    {
        get
        {
            return __fHalfHeightRatio.val;
        }
        set
        {
            __fHalfHeightRatio.val = value;
        }
    }
    private BCryptInt __iRareRate;
    public int m_iRareRate
    {
        get
        {
            return __iRareRate.val;
        }
        set
        {
            __iRareRate.val = value;
        }
    }
    /// <summary>
    /// Kept as a single string; its list form lives in m_arrCategory, which only LoadSecond fills
    /// from this value.
    /// </summary>
    private BCryptString __strCategory;
    public string m_strCategory
    {
        get
        {
            return __strCategory.val;
        }
        set
        {
            __strCategory.val = value;
        }
    }
    private BCryptInt __iNameCategory;
    public int m_iNameCategory
    {
        get
        {
            return __iNameCategory.val;
        }
        set
        {
            __iNameCategory.val = value;
        }
    }
    private BCryptInt __iPattern;
    public int m_iPattern
    {
        get
        {
            return __iPattern.val;
        }
        set
        {
            __iPattern.val = value;
        }
    }
    /// <summary>
    /// This column holds an int whatever its prefix says: the wrapper is BCryptInt, the JSON
    /// constructor reads key m12 with asInt and the copy constructor copies it as int, so no
    /// fractional part is kept.
    /// </summary>
    private BCryptInt __fStamina;
    public int m_fStamina
    {
        get
        {
            return __fStamina.val;
        }
        set
        {
            __fStamina.val = value;
        }
    }
    /// <summary>
    /// Jump timing is a Min/Max float pair read from m13 and m14, followed by m_fJumpPercent from
    /// m15; nothing in this class checks that the Min is at or below the Max.
    /// </summary>
    private BCryptFloat __fMinJumpTime;
    public float m_fMinJumpTime
    {
        get
        {
            return __fMinJumpTime.val;
        }
        set
        {
            __fMinJumpTime.val = value;
        }
    }
    private BCryptFloat __fMaxJumpTime;
    public float m_fMaxJumpTime
    {
        get
        {
            return __fMaxJumpTime.val;
        }
        set
        {
            __fMaxJumpTime.val = value;
        }
    }
    private BCryptFloat __fJumpPercent;
    public float m_fJumpPercent
    {
        get
        {
            return __fJumpPercent.val;
        }
        set
        {
            __fJumpPercent.val = value;
        }
    }
    private BCryptFloat __fGold;
    public float m_fGold
    {
        get
        {
            return __fGold.val;
        }
        set
        {
            __fGold.val = value;
        }
    }
    private BCryptFloat __fShell;
    public float m_fShell
    {
        get
        {
            return __fShell.val;
        }
        set
        {
            __fShell.val = value;
        }
    }
    private BCryptString __strModel;
    public string m_strModel
    {
        get
        {
            return __strModel.val;
        }
        set
        {
            __strModel.val = value;
        }
    }
    private BCryptFloat __fModelScale;
    public float m_fModelScale
    {
        get
        {
            return __fModelScale.val;
        }
        set
        {
            __fModelScale.val = value;
        }
    }
    /// <summary>
    /// Center and move values come as Min/Max float pairs read from neighbouring keys m21 to m30.
    /// Nothing in this class checks that a Min is not greater than its Max, so that order rests on
    /// the source data.
    /// </summary>
    private BCryptFloat __fCenterOffsetMin;
    public float m_fCenterOffsetMin
    {
        get
        {
            return __fCenterOffsetMin.val;
        }
        set
        {
            __fCenterOffsetMin.val = value;
        }
    }
    private BCryptFloat __fCenterOffsetMax;
    public float m_fCenterOffsetMax
    {
        get
        {
            return __fCenterOffsetMax.val;
        }
        set
        {
            __fCenterOffsetMax.val = value;
        }
    }
    private BCryptFloat __fCenterSpeedMin;
    public float m_fCenterSpeedMin
    {
        get
        {
            return __fCenterSpeedMin.val;
        }
        set
        {
            __fCenterSpeedMin.val = value;
        }
    }
    private BCryptFloat __fCenterSpeedMax;
    public float m_fCenterSpeedMax
    {
        get
        {
            return __fCenterSpeedMax.val;
        }
        set
        {
            __fCenterSpeedMax.val = value;
        }
    }
    private BCryptFloat __fMoveOffsetMin;
    public float m_fMoveOffsetMin
    {
        get
        {
            return __fMoveOffsetMin.val;
        }
        set
        {
            __fMoveOffsetMin.val = value;
        }
    }
    private BCryptFloat __fMoveOffsetMax;
    public float m_fMoveOffsetMax
    {
        get
        {
            return __fMoveOffsetMax.val;
        }
        set
        {
            __fMoveOffsetMax.val = value;
        }
    }
    private BCryptFloat __fMoveSpeedMin;
    public float m_fMoveSpeedMin
    {
        get
        {
            return __fMoveSpeedMin.val;
        }
        set
        {
            __fMoveSpeedMin.val = value;
        }
    }
    private BCryptFloat __fMoveSpeedMax;
    public float m_fMoveSpeedMax
    {
        get
        {
            return __fMoveSpeedMax.val;
        }
        set
        {
            __fMoveSpeedMax.val = value;
        }
    }
    private BCryptFloat __fMoveStayTimeMin;
    public float m_fMoveStayTimeMin
    {
        get
        {
            return __fMoveStayTimeMin.val;
        }
        set
        {
            __fMoveStayTimeMin.val = value;
        }
    }
    private BCryptFloat __fMoveStayTimeMax;
    public float m_fMoveStayTimeMax
    {
        get
        {
            return __fMoveStayTimeMax.val;
        }
        set
        {
            __fMoveStayTimeMax.val = value;
        }
    }
    private BCryptInt __iZoomInJumpChance;
    public int m_iZoomInJumpChance
    {
        get
        {
            return __iZoomInJumpChance.val;
        }
        set
        {
            __iZoomInJumpChance.val = value;
        }
    }
    private BCryptInt __iZoomInJumpChanceUp;
    public int m_iZoomInJumpChanceUp
    {
        get
        {
            return __iZoomInJumpChanceUp.val;
        }
        set
        {
            __iZoomInJumpChanceUp.val = value;
        }
    }
    /// <summary>
    /// The four fighting pattern columns are separate ints read from m33 to m36, not a list, so
    /// code choosing among them has to name each property.
    /// </summary>
    private BCryptInt __iFightingPattern1;
    public int m_iFightingPattern1
    {
        get
        {
            return __iFightingPattern1.val;
        }
        set
        {
            __iFightingPattern1.val = value;
        }
    }
    private BCryptInt __iFightingPattern2;
    public int m_iFightingPattern2
    {
        get
        {
            return __iFightingPattern2.val;
        }
        set
        {
            __iFightingPattern2.val = value;
        }
    }
    private BCryptInt __iFightingPattern3;
    public int m_iFightingPattern3
    {
        get
        {
            return __iFightingPattern3.val;
        }
        set
        {
            __iFightingPattern3.val = value;
        }
    }
    private BCryptInt __iFightingPattern4;
    public int m_iFightingPattern4
    {
        get
        {
            return __iFightingPattern4.val;
        }
        set
        {
            __iFightingPattern4.val = value;
        }
    }
    /// <summary>
    /// Read from m37 with asInt, directly after the fighting patterns.
    /// </summary>
    private BCryptInt __iLandingType;
    public int m_iLandingType
    {
        get
        {
            return __iLandingType.val;
        }
        set
        {
            __iLandingType.val = value;
        }
    }
    /// <summary>
    /// The two quest distance bonus floats, default and add, are read from m38 and m39.
    /// </summary>
    private BCryptFloat __fQuestDistDefaultBonus;
    public float m_fQuestDistDefaultBonus
    {
        get
        {
            return __fQuestDistDefaultBonus.val;
        }
        set
        {
            __fQuestDistDefaultBonus.val = value;
        }
    }
    private BCryptFloat __fQuestDistAddBonus;
    public float m_fQuestDistAddBonus
    {
        get
        {
            return __fQuestDistAddBonus.val;
        }
        set
        {
            __fQuestDistAddBonus.val = value;
        }
    }
    /// <summary>
    /// The two jerking-fail groups each hold Ratio, Tension and RunAwayDist floats, read from m41
    /// to m43 and from m44 to m46; key m40, between the quest bonus pair and the first group, is
    /// not read.
    /// </summary>
    private BCryptFloat __fJerkingFail_1_Ratio;
    public float m_fJerkingFail_1_Ratio
    {
        get
        {
            return __fJerkingFail_1_Ratio.val;
        }
        set
        {
            __fJerkingFail_1_Ratio.val = value;
        }
    }
    private BCryptFloat __fJerkingFail_1_Tension;
    public float m_fJerkingFail_1_Tension
    {
        get
        {
            return __fJerkingFail_1_Tension.val;
        }
        set
        {
            __fJerkingFail_1_Tension.val = value;
        }
    }
    private BCryptFloat __fJerkingFail_1_RunAwayDist;
    public float m_fJerkingFail_1_RunAwayDist
    {
        get
        {
            return __fJerkingFail_1_RunAwayDist.val;
        }
        set
        {
            __fJerkingFail_1_RunAwayDist.val = value;
        }
    }
    private BCryptFloat __fJerkingFail_2_Ratio;
    public float m_fJerkingFail_2_Ratio
    {
        get
        {
            return __fJerkingFail_2_Ratio.val;
        }
        set
        {
            __fJerkingFail_2_Ratio.val = value;
        }
    }
    private BCryptFloat __fJerkingFail_2_Tension;
    public float m_fJerkingFail_2_Tension
    {
        get
        {
            return __fJerkingFail_2_Tension.val;
        }
        set
        {
            __fJerkingFail_2_Tension.val = value;
        }
    }
    private BCryptFloat __fJerkingFail_2_RunAwayDist;
    public float m_fJerkingFail_2_RunAwayDist
    {
        get
        {
            return __fJerkingFail_2_RunAwayDist.val;
        }
        set
        {
            __fJerkingFail_2_RunAwayDist.val = value;
        }
    }
    /// <summary>
    /// Growth minute and growth max are ints from m48 and m49; key m47 before them is not read.
    /// </summary>
    private BCryptInt __iGrowthMinute;
    public int m_iGrowthMinute
    {
        get
        {
            return __iGrowthMinute.val;
        }
        set
        {
            __iGrowthMinute.val = value;
        }
    }
    private BCryptInt __iGrowthMax;
    public int m_iGrowthMax
    {
        get
        {
            return __iGrowthMax.val;
        }
        set
        {
            __iGrowthMax.val = value;
        }
    }
    /// <summary>
    /// Seven gold-per-growth int columns, named D, C, B, A, S, SS and SSS, are read in that order
    /// from m51 to m57; key m50 is not read.
    /// </summary>
    private BCryptInt __iGoldPerGrowthD;
    public int m_iGoldPerGrowthD
    {
        get
        {
            return __iGoldPerGrowthD.val;
        }
        set
        {
            __iGoldPerGrowthD.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthC;
    public int m_iGoldPerGrowthC
    {
        get
        {
            return __iGoldPerGrowthC.val;
        }
        set
        {
            __iGoldPerGrowthC.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthB;
    public int m_iGoldPerGrowthB
    {
        get
        {
            return __iGoldPerGrowthB.val;
        }
        set
        {
            __iGoldPerGrowthB.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthA;
    public int m_iGoldPerGrowthA
    {
        get
        {
            return __iGoldPerGrowthA.val;
        }
        set
        {
            __iGoldPerGrowthA.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthS;
    public int m_iGoldPerGrowthS
    {
        get
        {
            return __iGoldPerGrowthS.val;
        }
        set
        {
            __iGoldPerGrowthS.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthSS;
    public int m_iGoldPerGrowthSS
    {
        get
        {
            return __iGoldPerGrowthSS.val;
        }
        set
        {
            __iGoldPerGrowthSS.val = value;
        }
    }
    private BCryptInt __iGoldPerGrowthSSS;
    public int m_iGoldPerGrowthSSS
    {
        get
        {
            return __iGoldPerGrowthSSS.val;
        }
        set
        {
            __iGoldPerGrowthSSS.val = value;
        }
    }
    /// <summary>
    /// Read from m58, directly after the seven gold-per-growth keys.
    /// </summary>
    private BCryptInt __iGrowthCompleteCash;
    public int m_iGrowthCompleteCash
    {
        get
        {
            return __iGrowthCompleteCash.val;
        }
        set
        {
            __iGrowthCompleteCash.val = value;
        }
    }
    private BCryptString __strModelPatch;
    public string m_strModelPatch
    {
        get
        {
            return __strModelPatch.val;
        }
        set
        {
            __strModelPatch.val = value;
        }
    }
    
    /// <summary>
    /// A plain list with no wrapper, so neither constructor's creation list sets it. It stays null
    /// until LoadSecond assigns it, and changing m_strCategory later does not update it until
    /// LoadSecond runs again.
    /// </summary>
    public System.Collections.Generic.List<int> m_arrCategory;
    /// <summary>
    /// Builds a row from one Json.Value: it first creates every wrapper, then assigns each property
    /// from a fixed key. The keys are not consecutive, and m3, m4, m20, m40, m47 and m50 are never
    /// read, so any values under them are ignored; for example value["m5"] feeds m_fMaxLength.
    /// m_arrCategory is left null here, so call LoadSecond after this constructor whenever the list
    /// is needed.
    /// </summary>
    public FishData(Json.Value value)
    {
        // The wrappers must exist before the property assignments below, since every setter writes
        // to its wrapper's val; all are created with the same true argument.
        __iNO = new BCryptInt(true);
        __strID = new BCryptString(true);
        __fMaxLength = new BCryptFloat(true);
        __fHalfWidthRatio = new BCryptFloat(true);
        __fHalfHeightRatio = new BCryptFloat(true);
        __iRareRate = new BCryptInt(true);
        __strCategory = new BCryptString(true);
        __iNameCategory = new BCryptInt(true);
        __iPattern = new BCryptInt(true);
        __fStamina = new BCryptInt(true);
        __fMinJumpTime = new BCryptFloat(true);
        __fMaxJumpTime = new BCryptFloat(true);
        __fJumpPercent = new BCryptFloat(true);
        __fGold = new BCryptFloat(true);
        __fShell = new BCryptFloat(true);
        __strModel = new BCryptString(true);
        __fModelScale = new BCryptFloat(true);
        __fCenterOffsetMin = new BCryptFloat(true);
        __fCenterOffsetMax = new BCryptFloat(true);
        __fCenterSpeedMin = new BCryptFloat(true);
        __fCenterSpeedMax = new BCryptFloat(true);
        __fMoveOffsetMin = new BCryptFloat(true);
        __fMoveOffsetMax = new BCryptFloat(true);
        __fMoveSpeedMin = new BCryptFloat(true);
        __fMoveSpeedMax = new BCryptFloat(true);
        __fMoveStayTimeMin = new BCryptFloat(true);
        __fMoveStayTimeMax = new BCryptFloat(true);
        __iZoomInJumpChance = new BCryptInt(true);
        __iZoomInJumpChanceUp = new BCryptInt(true);
        __iFightingPattern1 = new BCryptInt(true);
        __iFightingPattern2 = new BCryptInt(true);
        __iFightingPattern3 = new BCryptInt(true);
        __iFightingPattern4 = new BCryptInt(true);
        __iLandingType = new BCryptInt(true);
        __fQuestDistDefaultBonus = new BCryptFloat(true);
        __fQuestDistAddBonus = new BCryptFloat(true);
        __fJerkingFail_1_Ratio = new BCryptFloat(true);
        __fJerkingFail_1_Tension = new BCryptFloat(true);
        __fJerkingFail_1_RunAwayDist = new BCryptFloat(true);
        __fJerkingFail_2_Ratio = new BCryptFloat(true);
        __fJerkingFail_2_Tension = new BCryptFloat(true);
        __fJerkingFail_2_RunAwayDist = new BCryptFloat(true);
        __iGrowthMinute = new BCryptInt(true);
        __iGrowthMax = new BCryptInt(true);
        __iGoldPerGrowthD = new BCryptInt(true);
        __iGoldPerGrowthC = new BCryptInt(true);
        __iGoldPerGrowthB = new BCryptInt(true);
        __iGoldPerGrowthA = new BCryptInt(true);
        __iGoldPerGrowthS = new BCryptInt(true);
        __iGoldPerGrowthSS = new BCryptInt(true);
        __iGoldPerGrowthSSS = new BCryptInt(true);
        __iGrowthCompleteCash = new BCryptInt(true);
        __strModelPatch = new BCryptString(true);
        
        // Each asInt, asFloat or asString call must match the property type it feeds; number and
        // ID come from m1 and m2, and the reads resume at m5.
        m_iNO = value["m1"].asInt();
        m_strID = value["m2"].asString();
        m_fMaxLength = value["m5"].asFloat();
        m_fHalfWidthRatio = value["m6"].asFloat();
        m_fHalfHeightRatio = value["m7"].asFloat();
        m_iRareRate = value["m8"].asInt();
        m_strCategory = value["m9"].asString();
        m_iNameCategory = value["m10"].asInt();
        m_iPattern = value["m11"].asInt();
        m_fStamina = value["m12"].asInt();
        m_fMinJumpTime = value["m13"].asFloat();
        m_fMaxJumpTime = value["m14"].asFloat();
        m_fJumpPercent = value["m15"].asFloat();
        m_fGold = value["m16"].asFloat();
        m_fShell = value["m17"].asFloat();
        m_strModel = value["m18"].asString();
        m_fModelScale = value["m19"].asFloat();
        m_fCenterOffsetMin = value["m21"].asFloat();
        m_fCenterOffsetMax = value["m22"].asFloat();
        m_fCenterSpeedMin = value["m23"].asFloat();
        m_fCenterSpeedMax = value["m24"].asFloat();
        m_fMoveOffsetMin = value["m25"].asFloat();
        m_fMoveOffsetMax = value["m26"].asFloat();
        m_fMoveSpeedMin = value["m27"].asFloat();
        m_fMoveSpeedMax = value["m28"].asFloat();
        m_fMoveStayTimeMin = value["m29"].asFloat();
        m_fMoveStayTimeMax = value["m30"].asFloat();
        m_iZoomInJumpChance = value["m31"].asInt();
        m_iZoomInJumpChanceUp = value["m32"].asInt();
        m_iFightingPattern1 = value["m33"].asInt();
        m_iFightingPattern2 = value["m34"].asInt();
        m_iFightingPattern3 = value["m35"].asInt();
        m_iFightingPattern4 = value["m36"].asInt();
        m_iLandingType = value["m37"].asInt();
        m_fQuestDistDefaultBonus = value["m38"].asFloat();
        m_fQuestDistAddBonus = value["m39"].asFloat();
        m_fJerkingFail_1_Ratio = value["m41"].asFloat();
        m_fJerkingFail_1_Tension = value["m42"].asFloat();
        m_fJerkingFail_1_RunAwayDist = value["m43"].asFloat();
        m_fJerkingFail_2_Ratio = value["m44"].asFloat();
        m_fJerkingFail_2_Tension = value["m45"].asFloat();
        m_fJerkingFail_2_RunAwayDist = value["m46"].asFloat();
        m_iGrowthMinute = value["m48"].asInt();
        m_iGrowthMax = value["m49"].asInt();
        m_iGoldPerGrowthD = value["m51"].asInt();
        m_iGoldPerGrowthC = value["m52"].asInt();
        m_iGoldPerGrowthB = value["m53"].asInt();
        m_iGoldPerGrowthA = value["m54"].asInt();
        m_iGoldPerGrowthS = value["m55"].asInt();
        m_iGoldPerGrowthSS = value["m56"].asInt();
        m_iGoldPerGrowthSSS = value["m57"].asInt();
        m_iGrowthCompleteCash = value["m58"].asInt();
        m_strModelPatch = value["m59"].asString();
    }
    
    /// <summary>
    /// Copies another row column by column through the properties, so the new object gets its own
    /// wrappers and holds no reference to the source's; string values end up as the same string
    /// references. m_arrCategory is not copied but rebuilt from the copied m_strCategory by
    /// LoadSecond at the end, which also works when the source never had LoadSecond called. A null
    /// data throws NullReferenceException at the first property read.
    /// </summary>
    public FishData(FishData data)
    {
        // Same creation list as the Json.Value constructor; the two lists must stay identical, or
        // a property here will dereference a null wrapper.
        __iNO = new BCryptInt(true);
        __strID = new BCryptString(true);
        __fMaxLength = new BCryptFloat(true);
        __fHalfWidthRatio = new BCryptFloat(true);
        __fHalfHeightRatio = new BCryptFloat(true);
        __iRareRate = new BCryptInt(true);
        __strCategory = new BCryptString(true);
        __iNameCategory = new BCryptInt(true);
        __iPattern = new BCryptInt(true);
        __fStamina = new BCryptInt(true);
        __fMinJumpTime = new BCryptFloat(true);
        __fMaxJumpTime = new BCryptFloat(true);
        __fJumpPercent = new BCryptFloat(true);
        __fGold = new BCryptFloat(true);
        __fShell = new BCryptFloat(true);
        __strModel = new BCryptString(true);
        __fModelScale = new BCryptFloat(true);
        __fCenterOffsetMin = new BCryptFloat(true);
        __fCenterOffsetMax = new BCryptFloat(true);
        __fCenterSpeedMin = new BCryptFloat(true);
        __fCenterSpeedMax = new BCryptFloat(true);
        __fMoveOffsetMin = new BCryptFloat(true);
        __fMoveOffsetMax = new BCryptFloat(true);
        __fMoveSpeedMin = new BCryptFloat(true);
        __fMoveSpeedMax = new BCryptFloat(true);
        __fMoveStayTimeMin = new BCryptFloat(true);
        __fMoveStayTimeMax = new BCryptFloat(true);
        __iZoomInJumpChance = new BCryptInt(true);
        __iZoomInJumpChanceUp = new BCryptInt(true);
        __iFightingPattern1 = new BCryptInt(true);
        __iFightingPattern2 = new BCryptInt(true);
        __iFightingPattern3 = new BCryptInt(true);
        __iFightingPattern4 = new BCryptInt(true);
        __iLandingType = new BCryptInt(true);
        __fQuestDistDefaultBonus = new BCryptFloat(true);
        __fQuestDistAddBonus = new BCryptFloat(true);
        __fJerkingFail_1_Ratio = new BCryptFloat(true);
        __fJerkingFail_1_Tension = new BCryptFloat(true);
        __fJerkingFail_1_RunAwayDist = new BCryptFloat(true);
        __fJerkingFail_2_Ratio = new BCryptFloat(true);
        __fJerkingFail_2_Tension = new BCryptFloat(true);
        __fJerkingFail_2_RunAwayDist = new BCryptFloat(true);
        __iGrowthMinute = new BCryptInt(true);
        __iGrowthMax = new BCryptInt(true);
        __iGoldPerGrowthD = new BCryptInt(true);
        __iGoldPerGrowthC = new BCryptInt(true);
        __iGoldPerGrowthB = new BCryptInt(true);
        __iGoldPerGrowthA = new BCryptInt(true);
        __iGoldPerGrowthS = new BCryptInt(true);
        __iGoldPerGrowthSS = new BCryptInt(true);
        __iGoldPerGrowthSSS = new BCryptInt(true);
        __iGrowthCompleteCash = new BCryptInt(true);
        __strModelPatch = new BCryptString(true);
        
        // Reading data's properties yields plain values, so each assignment goes through this
        // object's own setter into its own wrapper.
        m_iNO = data.m_iNO;
        m_strID = data.m_strID;
        m_fMaxLength = data.m_fMaxLength;
        m_fHalfWidthRatio = data.m_fHalfWidthRatio;
        m_fHalfHeightRatio = data.m_fHalfHeightRatio;
        m_iRareRate = data.m_iRareRate;
        m_strCategory = data.m_strCategory;
        m_iNameCategory = data.m_iNameCategory;
        m_iPattern = data.m_iPattern;
        m_fStamina = data.m_fStamina;
        m_fMinJumpTime = data.m_fMinJumpTime;
        m_fMaxJumpTime = data.m_fMaxJumpTime;
        m_fJumpPercent = data.m_fJumpPercent;
        m_fGold = data.m_fGold;
        m_fShell = data.m_fShell;
        m_strModel = data.m_strModel;
        m_fModelScale = data.m_fModelScale;
        m_fCenterOffsetMin = data.m_fCenterOffsetMin;
        m_fCenterOffsetMax = data.m_fCenterOffsetMax;
        m_fCenterSpeedMin = data.m_fCenterSpeedMin;
        m_fCenterSpeedMax = data.m_fCenterSpeedMax;
        m_fMoveOffsetMin = data.m_fMoveOffsetMin;
        m_fMoveOffsetMax = data.m_fMoveOffsetMax;
        m_fMoveSpeedMin = data.m_fMoveSpeedMin;
        m_fMoveSpeedMax = data.m_fMoveSpeedMax;
        m_fMoveStayTimeMin = data.m_fMoveStayTimeMin;
        m_fMoveStayTimeMax = data.m_fMoveStayTimeMax;
        m_iZoomInJumpChance = data.m_iZoomInJumpChance;
        m_iZoomInJumpChanceUp = data.m_iZoomInJumpChanceUp;
        m_iFightingPattern1 = data.m_iFightingPattern1;
        m_iFightingPattern2 = data.m_iFightingPattern2;
        m_iFightingPattern3 = data.m_iFightingPattern3;
        m_iFightingPattern4 = data.m_iFightingPattern4;
        m_iLandingType = data.m_iLandingType;
        m_fQuestDistDefaultBonus = data.m_fQuestDistDefaultBonus;
        m_fQuestDistAddBonus = data.m_fQuestDistAddBonus;
        m_fJerkingFail_1_Ratio = data.m_fJerkingFail_1_Ratio;
        m_fJerkingFail_1_Tension = data.m_fJerkingFail_1_Tension;
        m_fJerkingFail_1_RunAwayDist = data.m_fJerkingFail_1_RunAwayDist;
        m_fJerkingFail_2_Ratio = data.m_fJerkingFail_2_Ratio;
        m_fJerkingFail_2_Tension = data.m_fJerkingFail_2_Tension;
        m_fJerkingFail_2_RunAwayDist = data.m_fJerkingFail_2_RunAwayDist;
        m_iGrowthMinute = data.m_iGrowthMinute;
        m_iGrowthMax = data.m_iGrowthMax;
        m_iGoldPerGrowthD = data.m_iGoldPerGrowthD;
        m_iGoldPerGrowthC = data.m_iGoldPerGrowthC;
        m_iGoldPerGrowthB = data.m_iGoldPerGrowthB;
        m_iGoldPerGrowthA = data.m_iGoldPerGrowthA;
        m_iGoldPerGrowthS = data.m_iGoldPerGrowthS;
        m_iGoldPerGrowthSS = data.m_iGoldPerGrowthSS;
        m_iGoldPerGrowthSSS = data.m_iGoldPerGrowthSSS;
        m_iGrowthCompleteCash = data.m_iGrowthCompleteCash;
        m_strModelPatch = data.m_strModelPatch;
        
        
        // Runs after m_strCategory has been assigned above, because LoadSecond derives the list
        // from it; calling it earlier would build the list from the wrapper before the copied
        // value is set.
        LoadSecond();
    }
    
    /// <summary>
    /// Replaces m_arrCategory with whatever GameData.MakeArrayInt returns for the current
    /// m_strCategory, dropping any earlier list. Being public, it can be called after the
    /// Json.Value constructor, which does not call it, and again after m_strCategory changes to
    /// keep the two in step.
    /// </summary>
    public void LoadSecond()
    {
        m_arrCategory = GameData.MakeArrayInt(m_strCategory);
    }
}
