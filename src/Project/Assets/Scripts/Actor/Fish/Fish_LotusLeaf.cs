/*
 * Spawns two sets of lotus leaves on the water from one resource prefab: seven movable leaves that
 * get a Rigidbody and collider, and five fixed ones that never move. Every frame both sets are
 * tinted with the day/night lotus color. A small state machine, driven by the bait distance and
 * the global fishing state, lets the movable leaves be pushed around, then freezes them and eases
 * each back to its home position. Start must run InitLotusPos before LoadLotusLeaf, since spawning
 * reads the counts and positions it fills.
 */
using UnityEngine;

//연잎

public class LotusLeaf : MonoBehaviour
{
	/// <summary>
	/// The state advances once per Update. Idle waits for the bait, StartPhysics lasts a single
	/// frame, and UpdatePhysics runs until the fishing state is Ready. EndPhysics then runs until
	/// the state is Fighting, and the machine returns to Idle.
	/// </summary>
	public enum LOTUS_STATE
	{
		InvalidState = -1,
		Idle,
		StartPhysics,
		UpdatePhysics,
		EndPhysics,
	}

	LOTUS_STATE m_eLotusState = LOTUS_STATE.Idle;

	bool m_bStartPhysics = false;
	int m_iLotusNum;
	/// <summary>
	/// Per movable leaf, true while the physics engine may move it. It is cleared once the leaf
	/// drifts too far, after which the leaf is held kinematic and pulled home.
	/// </summary>
	bool[] m_bEnablePhysic;
	/// <summary>
	/// Home positions, indexed the same as m_tmLotusLeaf and m_mtrlLotusLeaf; leaves spawn here and
	/// are eased back here.
	/// </summary>
	Vector3[] m_vLotusPos; 
	Transform[] m_tmLotusLeaf; 
	Material[] m_mtrlLotusLeaf;

	int     		m_iFixedLotusNum;
	Vector3[]   	m_vFixedLotusPos;
	Transform[] 	m_tmFixedLotusLeaf;
	Material[]  	m_mtrlFixedLotusLeaf;

	InGameProc m_InGameProc = null;

	void Start () 
	{
		InitLotusPos();
		LoadLotusLeaf();

		m_InGameProc = Singleton<InGameProc>.Instance;

		m_eLotusState = LOTUS_STATE.Idle;
	}

	void Update () 
	{
		UpdateMaterial();
		UpdateMovement();
	}

	void InitLotusPos()
	{
		// These counts size every array built in LoadLotusLeaf, so each position list must hold
		// exactly that many entries.
		m_iLotusNum = 7;
		m_vLotusPos = new Vector3[m_iLotusNum];
		m_vLotusPos[0] = new Vector3(0.222f, 0.01f, 6.883f);
		m_vLotusPos[1] = new Vector3(0.367f, 0.01f, 5.551f);
		m_vLotusPos[2] = new Vector3(-0.306f, 0.01f, 5.15f);
		m_vLotusPos[3] = new Vector3(-0.308f, 0.01f, 5.955f);
		m_vLotusPos[4] = new Vector3(-0.575f, 0.01f, 6.641f);
		m_vLotusPos[5] = new Vector3(-0.873f, 0.01f, 5.677f);
		m_vLotusPos[6] = new Vector3(0.387f, 0.01f, 6.127f);

		m_iFixedLotusNum = 5;
		m_vFixedLotusPos = new Vector3[m_iFixedLotusNum];
		m_vFixedLotusPos[0] = new Vector3(-1.465f, 0.01f, 5.075f);
		m_vFixedLotusPos[1] = new Vector3(-2.554f, 0.01f, 4.825f);
		m_vFixedLotusPos[2] = new Vector3(-2.053f, 0.01f, 5.393f);
		m_vFixedLotusPos[3] = new Vector3(1.078f, 0.01f, 5.395f);
		m_vFixedLotusPos[4] = new Vector3(1.759f, 0.01f, 4.949f);
	}

	void LoadLotusLeaf()
	{
		// 동적 Big Leaf - Clone	모두 지우기
		int i=0;
		if (m_tmLotusLeaf != null)
		{
			int iInactiveNumBigLotus = m_tmLotusLeaf.Length;
			for (i = 0; i < iInactiveNumBigLotus; i++)
			{
				if (m_tmLotusLeaf[i] != null)
				{
					Destroy(m_tmLotusLeaf[i]);
				}
			}
		}

		float fTempScale = 0f;
		string strLotusObj = "Etc/feb_lotus001";
		Object BigLotusObj = Resources.Load(strLotusObj);

		m_bEnablePhysic = new bool[m_iLotusNum];
		m_tmLotusLeaf = new Transform[m_iLotusNum];
		m_mtrlLotusLeaf = new Material[m_iLotusNum];
		
		
		for (i = 0; i < m_iLotusNum; i++)
		{
			GameObject temp				        = (GameObject)Instantiate( BigLotusObj );
			temp.name  					        = string.Format("{0} {1}", "PhysicLotus", i);
			// Each leaf gets its own random X/Y scale between 1 and 1.3 and a random turn about Z,
			// so no two leaves look alike.
			fTempScale							= Random.Range(1f, 1.3f);
			m_tmLotusLeaf[i]			        = temp.transform;
			m_tmLotusLeaf[i].localScale			= new Vector3(fTempScale, fTempScale, 0);
			m_tmLotusLeaf[i].Rotate(new Vector3(0, 0, Random.Range(0f, 360f)));
			m_tmLotusLeaf[i].position	        = m_vLotusPos[i];
            m_tmLotusLeaf[i].gameObject.AddComponent<Rigidbody>();
			m_tmLotusLeaf[i].rigidbody.useGravity			= false;
			m_tmLotusLeaf[i].rigidbody.isKinematic		= false;
			// With no gravity, X/Z rotation locked and height locked, a collision can only slide a
			// leaf across the water plane or turn it about Y.
			m_tmLotusLeaf[i].rigidbody.constraints        = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
			// Reading renderer.material gives each leaf its own material instance, which
			// UpdateMaterial recolors every frame.
			m_mtrlLotusLeaf[i]			        = m_tmLotusLeaf[i].renderer.material;
 			m_tmLotusLeaf[i].gameObject.AddComponent<BoxCollider>();			
			m_bEnablePhysic[i] 			        = false;
		}

		// 동적 Big Leaf - Clone	모두 지우기
		i=0;
		if (m_tmFixedLotusLeaf != null)
		{
			int iInactiveNumBigLotus = m_tmFixedLotusLeaf.Length;
			for (i = 0; i < iInactiveNumBigLotus; i++)
			{
				if (m_tmFixedLotusLeaf[i] != null)
				{
					Destroy(m_tmFixedLotusLeaf[i]);
				}
			}
		}

		m_tmFixedLotusLeaf = new Transform[m_iFixedLotusNum];
		m_mtrlFixedLotusLeaf = new Material[m_iFixedLotusNum];

		// Fixed leaves get no Rigidbody or collider; only their material is kept, for tinting.
		for (i = 0; i < m_iFixedLotusNum; i++)
		{
			GameObject temp				        = (GameObject)Instantiate( BigLotusObj );
			temp.name  					        = string.Format("{0} {1}", "FixedLotus", i);
			fTempScale							= Random.Range(1f, 1.3f);
			m_tmFixedLotusLeaf[i]			    = temp.transform;
			m_tmFixedLotusLeaf[i].localScale	= new Vector3(fTempScale, fTempScale, 0f);
			m_tmFixedLotusLeaf[i].Rotate(new Vector3(0, 0, Random.Range(0f, 360f)));
			m_tmFixedLotusLeaf[i].position	    = m_vFixedLotusPos[i];
			m_mtrlFixedLotusLeaf[i]			    = m_tmFixedLotusLeaf[i].renderer.material;
		}
	}

	void UpdateMaterial()
	{
		int i=0;
		for (i = 0; i < m_iLotusNum; i++)
		{
			m_mtrlLotusLeaf[i].SetColor("_Color", m_InGameProc.m_DayNightCycle.m_clrLotus);
		}

		for (i = 0; i < m_iFixedLotusNum; i++)
		{
			m_mtrlFixedLotusLeaf[i].SetColor("_Color", m_InGameProc.m_DayNightCycle.m_clrLotus);
		}
	}

	void UpdateMovement()
	{
		switch(m_eLotusState)
		{
		case LOTUS_STATE.Idle:
			// 미끼와 거리 비교 가까우면 물리켜주기 
			if(TargetFishInfo.m_fVirtualDist < 9f)
			{
				// Once the virtual bait distance drops below 9, physics is switched on during the
				// next Update.
				m_eLotusState = LOTUS_STATE.StartPhysics;
			}
			break;
		case LOTUS_STATE.StartPhysics:
			StartPhysics();
			m_eLotusState = LOTUS_STATE.UpdatePhysics;
			break;
		case LOTUS_STATE.UpdatePhysics:
			UpdatePhysics();
			if(FishingManager.eFishingState == FISHING_STATE.Ready)
			{
				// On Ready every movable leaf turns kinematic at once, so EndPhysics only pulls
				// leaves home.
				EnableKinematic(true);
				m_eLotusState = LOTUS_STATE.EndPhysics;
			}
			break;
		case LOTUS_STATE.EndPhysics:
			EndPhysics();
			if(FishingManager.eFishingState == FISHING_STATE.Fighting)
			{
				// Back in Idle, a bait distance under 9 starts a new round of physics.
				m_eLotusState = LOTUS_STATE.Idle;
			}
			break;
		}
	}

	void EnableKinematic(bool bEnable)
	{
		for (int i = 0;  i < m_iLotusNum; i++)
		{
			m_tmLotusLeaf[i].rigidbody.isKinematic = bEnable;
		}
	}

	void StartPhysics()
	{
		for (int i = 0;  i < m_iLotusNum; i++)
		{
			m_bEnablePhysic[i] = true;
			// Every leaf is handed back to the physics engine, including any that were frozen in
			// an earlier round.
			m_tmLotusLeaf[i].rigidbody.isKinematic = false;
		}
	}

	void UpdatePhysics()
	{		
		Vector3 vDir = Vector3.zero;
		for (int i = 0;  i < m_iLotusNum; i++)
		{
			if (m_bEnablePhysic[i] == true)
			{
				vDir = m_tmLotusLeaf[i].position - m_vLotusPos[i];
				// The check compares squared distance: 1.9 squared units is about 1.38 units. A
				// leaf shoved farther than that is frozen, and on later frames the else branch
				// pulls it back.
				if (vDir.sqrMagnitude > 1.9f)
				{
					m_bEnablePhysic[i] = false;
					m_tmLotusLeaf[i].rigidbody.isKinematic = true;
				}
			}
			else if (m_tmLotusLeaf[i].rigidbody.isKinematic == true)
			{
				// Within 0.001 the leaf counts as home and is left alone. Otherwise its position
				// becomes MathUtil.SimpleFeedback of the current and home positions, using factor
				// 0.03 and the frame time.
				if (MathUtil.IsVector3ValueEqual(m_tmLotusLeaf[i].position, m_vLotusPos[i], 0.001f))
					continue;

				m_tmLotusLeaf[i].position
					= MathUtil.SimpleFeedback (
					m_tmLotusLeaf[i].position,
					m_vLotusPos[i],
					0.03f,
					Time.deltaTime);
			}
		}		
	}

	void EndPhysics()
	{
		bool bSleep = false;
		for (int i = 0;  i < m_iLotusNum; i++)
		{
			// A leaf the physics engine has put to sleep is made kinematic. Kinematic leaves are
			// then eased home the same way as in UpdatePhysics.
			bSleep = m_tmLotusLeaf[i].rigidbody.IsSleeping();
			if (bSleep)
			{
				m_tmLotusLeaf[i].rigidbody.isKinematic = true;
			}
				
			if (m_tmLotusLeaf[i].rigidbody.isKinematic == true)
			{
				if (MathUtil.IsVector3ValueEqual(m_tmLotusLeaf[i].position, m_vLotusPos[i], 0.001f))
					continue;

				m_tmLotusLeaf[i].position 
					= MathUtil.SimpleFeedback (
					m_tmLotusLeaf[i].position, 
					m_vLotusPos[i], 
					0.03f, 
					Time.deltaTime);
			}
		}
	}
}
