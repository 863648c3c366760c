// Stand-in for EZ GUI's sprite classes (SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite, with the game's custom-mesh
// additions): a sprite keeps its size, anchor, colour, hidden flag, camera, mesh settings and animation state; its quad's
// corners are computed from size and anchor.
using UnityEngine;

public enum SpriteRootMeshType { Normal, Custom }

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT }

	public float width;
	public float height;
	public ANCHOR_METHOD anchor = ANCHOR_METHOD.MIDDLE_CENTER;
	public Color color = Color.white;
	public Camera renderCamera;
	public SpriteRootMeshType meshType = SpriteRootMeshType.Normal;
	public float resizeBarValue = 1f;

	protected bool m_hidden;
	Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);

	public Color Color { get { return color; } set { SetColor(value); } }
	public ANCHOR_METHOD Anchor { get { return anchor; } set { anchor = value; } }
	public Camera RenderCamera { get { return renderCamera; } set { renderCamera = value; UpdateCamera(); } }

	public virtual void SetColor(Color c) { color = c; }
	public void SetSize(float w, float h) { width = w; height = h; }
	public virtual void Hide(bool tf) { m_hidden = tf; }
	public bool IsHidden() { return m_hidden; }
	public void UpdateCamera() { }

	// The game's custom meshes: which one is kept as the mesh type; the bar keeps its fill ratio.
	public void SetCustomMesh() { meshType = SpriteRootMeshType.Custom; }
	public void SetCustomMeshResize3x3() { meshType = SpriteRootMeshType.Custom; }
	public void SetCustomMeshCircle() { meshType = SpriteRootMeshType.Custom; }
	public void SetCustomMeshLeft2Right() { meshType = SpriteRootMeshType.Custom; }
	public void SetCustomMeshUp2Down() { meshType = SpriteRootMeshType.Custom; }
	public void SetCustomMeshResizeBar(float value) { meshType = SpriteRootMeshType.Custom; resizeBarValue = value; }

	public Rect GetUVs() { return m_uvRect; }

	// Corners of the sprite's quad in local space: upper-left, lower-left, lower-right, upper-right.
	public Vector3[] GetVertices()
	{
		Vector2 tl = TopLeft, br = BottomRight;
		return new Vector3[] { new Vector3(tl.x, tl.y, 0f), new Vector3(tl.x, br.y, 0f), new Vector3(br.x, br.y, 0f), new Vector3(br.x, tl.y, 0f) };
	}

	public Vector2 TopLeft
	{
		get
		{
			int col = (int)anchor % 3, row = (int)anchor / 3;
			return new Vector2(-width * 0.5f * col, height * 0.5f * row);
		}
	}

	public Vector2 BottomRight { get { Vector2 tl = TopLeft; return new Vector2(tl.x + width, tl.y - height); } }
}

public class SpriteBase : SpriteRoot
{
}

public class AutoSpriteBase : SpriteBase
{
	protected int m_animIndex = -1;
	protected string m_animName;
	protected int m_animFrame;
	protected bool m_animPlaying;

	public void PlayAnim(int index) { PlayAnim(index, 0); }
	public void PlayAnim(int index, int frame) { m_animIndex = index; m_animName = null; m_animFrame = frame; m_animPlaying = true; }
	public void PlayAnim(string name) { m_animName = name; m_animIndex = -1; m_animFrame = 0; m_animPlaying = true; }
	public void PauseAnim() { m_animPlaying = false; }
}

public class PackedSprite : AutoSpriteBase
{
}
