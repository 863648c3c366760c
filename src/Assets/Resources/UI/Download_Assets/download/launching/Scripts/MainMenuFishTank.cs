/*
 * Requires a BoxCollider and, in Start, prepares a list for fish objects. Each loop pass picks a
 * random prefab, instantiates it and places it at a random point inside the box as a child of this
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class MainMenuFishTank : MonoBehaviour {

    public GameObject[] m_prefabFish;

    BoxCollider m_box;

    List<GameObject> m_listFishs;


	// Use this for initialization
	void Start () {

        m_box = GetComponent<BoxCollider>();

        m_listFishs = new List<GameObject>();
        for (int i = 0; i < 0; ++i)
        {
            int index = Random.Range(0, m_prefabFish.Length);

            GameObject prefab = m_prefabFish[index];

            GameObject fish = Instantiate(prefab) as GameObject;

            // Range(-size, size)/2 spans -size/2 to size/2, so a size.x of 4 gives x between -2
            // and 2.
            Vector3 v = new Vector3(Random.Range(-m_box.size.x, m_box.size.x)/2,
                                    Random.Range(-m_box.size.y, m_box.size.y)/2,
                                    Random.Range(-m_box.size.z, m_box.size.z)/2);

            // Parenting before setting localPosition makes the offset relative to the tank.
            fish.transform.parent = this.transform;
            fish.transform.localPosition = v;

            m_listFishs.Add(fish);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
