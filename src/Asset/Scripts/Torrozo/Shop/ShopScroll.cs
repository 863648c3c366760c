/*
 * On start, loads sixteen prefabs named ScrollItem01 to ScrollItem16 through the two-digit format,
 * instantiates each one and appends it, in order, to the UIScrollList on the same object.
 */
using UnityEngine;

public class ShopScroll : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIScrollList sl = base.GetComponent<UIScrollList>();
        for(int i=0 ; i<16 ; ++i)
        {
            string strPath = string.Format("UI/ShopPanel/ScrollItem{0:00}", i+1);
            GameObject resTargetItem = (GameObject)Resources.Load(strPath);
            GameObject objTargetItem = (GameObject)Instantiate(resTargetItem);
            sl.AddItem(objTargetItem);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
