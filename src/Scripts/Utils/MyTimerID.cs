using UnityEngine;

public class MyTimerID
{

    //////////////////////////////////////////////////
    //                DayNight 타이머들             //
    //////////////////////////////////////////////////
    public const string ID_CHANGE_CYCLE3 = "ChangeCycle3Timer1";   // 달이뜨기 전/후 3초
    public const string ID_MORETHAN_40PERCENT = "MoreThan40PerTimer1"; // touch 40%이상넘은후 1초



    //////////////////////////////////////////////////
    //                Gacha 타이머                  //
    //////////////////////////////////////////////////

    public const string ID_GACHA_ARROW = "GACHA_GUIDE_ARROW";   // gacha arrow
    public const string ID_GACHA_EFFECT = "GACHA_ITEM_EFFECT";   // gacha effect
}
