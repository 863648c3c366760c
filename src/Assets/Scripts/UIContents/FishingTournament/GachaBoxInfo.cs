/*
 * Holds a gacha box's name, its position and rotation transforms, and a GachaBoxTmData pose. The
 * four-argument constructor applies that pose to the transforms at once; the two-argument one only
 * stores the rotation transform.
 */
using UnityEngine;

public class GachaBoxInfo
{
	public string m_strGachaBoxName;
	
	public Transform m_tmPos;
	public Transform m_tmRot;
	public GachaBoxTmData m_tmData;

	public GachaBoxInfo(string strName, Transform tmRot)
	{
		m_strGachaBoxName	= strName;
		m_tmRot				= tmRot;
	}

	public GachaBoxInfo(string strName, Transform tmPos, Transform tmRot, GachaBoxTmData boxTmData)
	{
		m_strGachaBoxName	= strName;
		m_tmPos				= tmPos;
		m_tmRot				= tmRot;
		m_tmData			= boxTmData;

		m_tmPos.localPosition	= m_tmData.GetPos();
		m_tmRot.localRotation	= m_tmData.GetRot();
	}

	public Transform GetRotTM()
	{
		return m_tmRot;
	}
}

public class GachaBoxTmData
{
	private string m_strBoxPos;
	private Vector3 m_vPos;
	private Quaternion m_qtRot;

	/// <summary>
	/// Leaves the position at zero and the rotation as a default Quaternion, whose components are
	/// all zero rather than identity.
	/// </summary>
	public GachaBoxTmData()
	{
		//기본값
	}
	public GachaBoxTmData(string strBoxPos, Vector3 vPos, Quaternion qtRot)
	{
		m_strBoxPos			= strBoxPos;
		m_vPos = vPos;
		m_qtRot			= qtRot;
	}

	public Vector3 GetPos()
	{
		return m_vPos;
	}

	public Quaternion GetRot()
	{
		return m_qtRot;
	}
}
