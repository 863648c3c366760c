/*
 * Plain record of an item ID with a ratio and count.
 */
using UnityEngine;

public class InBoxInfo {
    
    public string m_strItemID;
    public int m_iRatio;
    public int m_iCount;

    public InBoxInfo() {

    }
}
