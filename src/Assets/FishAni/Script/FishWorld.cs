/*
 * Spawns the fish for the FishAI scene: m_fishCount fish from one prefab, then one from a second
 * prefab that becomes the FleeTarget every FishAI reads in Flee. Each fish is placed at a random
 * point inside the box collider and linked back to this world.
 */
using UnityEngine;

public class FishWorld : MonoBehaviour {
	public BoxCollider m_box;							//world範囲.
	public GameObject m_prefabFish;						//魚オブジェクト.	
	public GameObject m_prefabFleeFish;					//逃げてくる魚

	public int m_fishCount = 1;							//魚生成数.

	FishAI m_fishFlee;									//逃げる対象.

	public FishAI FleeTarget{
		get{
			return m_fishFlee;
		}
	}

	// Use this for initialization
	void Start () {

		//魚生成
		for( int f = 0 ; f < m_fishCount ; ++f){
			AddFish(m_prefabFish);
		}

		m_fishFlee = AddFish(m_prefabFleeFish);


	}//---------------------------------


	//===========================================================================
	///<summary>
	///魚の追加
	///</summary>
	//===========================================================================
	FishAI AddFish( GameObject prefab ){
	
		Vector2 pos = new Vector2(Random.Range( -m_box.extents.x, m_box.extents.x), Random.Range( -m_box.extents.y, m_box.extents.y) );
		pos.x += m_box.center.x;
		pos.y += m_box.center.y;

		// With int arguments, Unity's Random.Range excludes the maximum, so each component is -1
		// or 0.
		Vector2 dir = new Vector2(Random.Range(-1,1), Random.Range(-1,1));

		GameObject obj = Instantiate( prefab ) as GameObject;	
		obj.transform.parent = transform;

		obj.transform.position = pos;
		obj.transform.localRotation = Quaternion.FromToRotation( Vector3.left, dir );	

		FishAI ai = obj.GetComponent<FishAI>();
		// Set right after Instantiate; FishAI reads it in Start, which Unity runs later, before
		// that fish's first Update.
		ai.m_fishworld = this;

		return ai;

	}//--------------------------------------

}//------------------------------------------------
