/*
 * Plays a flipbook animation from a texture atlas on this object's mesh. Start squeezes the mesh
 * UVs once so they cover a single cell at the atlas's top-left corner. Update then steps through
 * frames m_iStartFrame to m_iEndFrame at m_iAniFramePerSec, moving the material's _MainTex offset
 * one cell (cell size plus padding) per frame and wrapping back to the start frame.
 */
using UnityEngine;

public class SmallFishObject : MonoBehaviour 
{
	public int			m_iTotRowNum;
	public int			m_iTotColumnNum;
	public int			m_iAniFramePerSec;

	public float		m_fTotTexSize;
	public float		m_fUnitTexSize;
	public float		m_fPadding;

	public int			m_iStartFrame;
	public int			m_iEndFrame;

	private int			m_iRowCnt;
	private int			m_iColumnCnt;
	private int			m_iCurrentFrame;
	private float		m_fAccumAniTime;

	private float		m_fAniFrameTime;
	private float		m_fNextTexDist;
	private float		m_fNextTexRatio;

	private Material	m_matFish;

	private	Mesh		m_meshFish;

	// Use this for initialization
	void Start () 
	{
		m_iTotRowNum--;
		m_iTotColumnNum--;
		m_fAniFrameTime		= 1.0f / m_iAniFramePerSec;
		m_fNextTexDist		= m_fUnitTexSize + m_fPadding;

		m_iCurrentFrame		= m_iStartFrame;
		SetMapEnv();
	}
	
	// Update is called once per frame
	void Update () 
	{
		AnimateWaterTexture();
	}
	
	public void SetMapEnv(){
		m_meshFish				= this.gameObject.GetComponent<MeshFilter>().mesh;;
		m_matFish				= renderer.material;
		RemapWaterUV();
	}
	
	private void RemapWaterUV(){
		int numVertices			= m_meshFish.vertexCount;
		Vector2[]	aUV			= new Vector2[numVertices];
		// Example: atlas 512, cell 128 and padding 0 give a U scale of 0.25 and a V start of 0.75,
		// so the UVs span 0 to 0.25 by 0.75 to 1, and the per-cell step is 0.25.
		float	fVerStarRatio	= (m_fTotTexSize - m_fUnitTexSize) / m_fTotTexSize;
		float	fUAddRatio		= m_fUnitTexSize /  m_fTotTexSize;
		m_fNextTexRatio			= m_fNextTexDist / m_fTotTexSize;
		
		for (int i=0; i < numVertices; i++){
			aUV[i].x			= m_meshFish.uv[i].x *  fUAddRatio;			
			aUV[i].y			= fVerStarRatio + (1 - fVerStarRatio) * m_meshFish.uv[i].y;			
		}
		m_meshFish.uv			= aUV;
	}

	private void AnimateWaterTexture(){

		m_fAccumAniTime			+= Time.deltaTime;
		if(m_fAccumAniTime < m_fAniFrameTime) return;

		m_iCurrentFrame++;
		if(m_iCurrentFrame > m_iEndFrame){
			m_iCurrentFrame		= m_iStartFrame;
		}
		// Start decremented the column count, so +1 restores it. With 4 columns, frame 5 is column
		// 1, row 1, which gives offset (0.25, -0.25) in the example above.
		m_iColumnCnt			= (m_iCurrentFrame % (m_iTotColumnNum+1));
		m_iRowCnt				= (m_iCurrentFrame / (m_iTotColumnNum+1));

		// Resetting to zero instead of subtracting means at most one frame advances per Update.
		m_fAccumAniTime 		= 0;
		
		Vector2 vUV;
		vUV.x					= m_iColumnCnt * m_fNextTexRatio;
		vUV.y					= -m_iRowCnt * m_fNextTexRatio;
		m_matFish.SetTextureOffset("_MainTex", vUV);
		if(D.L) Debug.Log("vUV = "+ vUV);
	}


}
