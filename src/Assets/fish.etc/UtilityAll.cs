/*
 * Static helpers for a Unity UI built on sprite components. They cover recursive hierarchy walks
 * (layers, tags, cameras, alpha), placing and sizing sprites from an orthographic camera's visible
 * area, cropping a sprite mesh, date, file and string helpers, and prebuilt button scale
 * transitions. Most layout methods use GetResolutionWorldSpace, so they assume an orthographic
 * camera. Sprites with no RenderCamera fall back to the first camera in
 * UIManager.instance.uiCameras. The class keeps no state apart from the anchor flags and layer
 * constants.
 */
using UnityEngine;
using System.Collections.Generic;


using System.IO;


public class UnityUtil {
// Layout
	public static uint ScrAnchorTop = 0x01;
	public static uint ScrAnchorBottom = 0x02;
	public static uint ScrAnchorLeft = 0x04;
	public static uint ScrAnchorRight = 0x08;

	public static uint ScrAnchorLB = ScrAnchorBottom | ScrAnchorLeft;
	public static uint ScrAnchorRB = ScrAnchorBottom | ScrAnchorRight;
	public static uint ScrAnchorLT = ScrAnchorTop | ScrAnchorLeft;
	public static uint ScrAnchorRT = ScrAnchorTop | ScrAnchorRight;

	// 팝업 카메라가 그리는 3D 오브젝트 레이어 : 13 은 그리고 14 는 그리지 않는다.
	public const int Layer3DOBJECT_2D = 14;
	public const int Layer3DOBJECT_2D_RENDER = 13;
	public enum ReservedLayers { PopupCamera = 13, PopupCameraBlack = 14 }

	/// <summary>
	/// Sets the layer on the object and on every descendant, depth-first, through the Transform
	/// overload.
	/// </summary>
	public static void SetLayerRecursively(GameObject o, int nLayer) {
		SetLayerRecursively(o.transform, nLayer);
	}
	public static void SetLayerRecursively(MonoBehaviour mono, int nLayer) {
		SetLayerRecursively(mono.transform, nLayer);
	}
	public static void SetLayerRecursively(Transform tmObj, int nLayer) {
		tmObj.gameObject.layer = nLayer;
		foreach(Transform tm in tmObj)
			SetLayerRecursively(tm, nLayer);
	}

	/// <summary>
	/// Searches descendants depth-first, checking each child's name before descending into it. The
	/// root itself is never compared. It returns GetComponent&lt;T&gt; of the first child whose
	/// name matches, even when that child has no T, so the search stops there and returns null.
	/// </summary>
	public static T FindRecursively<T>(GameObject go, string name) where T : Component {
		for(int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;

			if(child.name == name)
				return child.GetComponent<T>();

			T ret = FindRecursively<T>(child, name);
			if(ret != null)
				return ret;
		}

		return null;
	}

	public static void AddList<T>(List<T> list, T t) { list.Add(t); }
	/// <summary>
	/// Appends the array's elements in order. Duplicates already in the list are kept.
	/// </summary>
	public static void AddList<T>(List<T> list, T[] arr) {
		foreach(T t in arr)
			list.Add(t);
	}

	/// <summary>
	/// Gives every SpriteBase in the subtree the camera. Nodes without one are skipped, but their
	/// children are still visited.
	/// </summary>
	public static void SetCameraRecursively(Transform tmObj, Camera camObj) {
		SpriteBase spr = tmObj.GetComponent<SpriteBase>();
		if(spr)	spr.RenderCamera = camObj;

		foreach(Transform tm in tmObj)
			SetCameraRecursively(tm, camObj);
	}

	/// <summary>
	/// Unlike FindRecursively, this checks the root first. Only the first match in depth-first
	/// order is tagged; the search stops there.
	/// </summary>
	public static bool SetTag(Transform tmObj, string strObjName, string strTag) {
		if(tmObj.name == strObjName) {
			tmObj.tag = strTag;
			return true;
		}

		foreach(Transform tm in tmObj)
			if(SetTag(tm, strObjName, strTag))
				return true;

		return false;
	}

	public static bool SetTag(Transform tmObj, string strObjName, string strTag, out Transform tmOut) {
		if(tmObj.name == strObjName) {
			tmObj.tag = strTag;
			tmOut = tmObj;
			return true;
		}

		foreach(Transform tm in tmObj)
			if(SetTag(tm, strObjName, strTag, out tmOut))
				return true;
		
		tmOut = null;
		return false;
	}

	/// <summary>
	/// Finds by name like SetTag but changes nothing. tmOut is null whenever the result is false.
	/// </summary>
	public static bool GetChild(Transform tmObj, string strObjName, out Transform tmOut) {
		if(tmObj.name == strObjName) {
			tmOut = tmObj;
			return true;
		}

		foreach(Transform tm in tmObj)
			if(GetChild(tm, strObjName, out tmOut))
				return true;

		tmOut = null;
		return false;
	}

	/// <summary>
	/// Bounds are inclusive on every edge, and z is ignored.
	/// </summary>
	public static bool IsPointInside(Vector3 vPos, Vector2 vMin, Vector2 vMax) {
		if(vPos.x < vMin.x) return false;
		if(vPos.x > vMax.x) return false;
		if(vPos.y < vMin.y) return false;
		if(vPos.y > vMax.y) return false;
		
		return true;
	}

	/// <summary>
	/// Loads a prefab from Resources, parents it under tmParent and places it at vPos in the
	/// parent's local space. The four other Load*Mark/Arrow methods follow the same steps with a
	/// different resource path.
	/// </summary>
	public static GameObject LoadGradeMark(Transform tmParent, Vector3 vPos) {
		UnityEngine.Object obj = Resources.Load("Etc/feb_mark_grade");
		if(obj == null && D.L) Debug.LogError("GradeMark load error!");
		
		GameObject gmOut = Object.Instantiate(obj) as GameObject;
		Transform tm = gmOut.transform;
		tm.parent = tmParent;
		tm.localPosition = vPos;
		
		return gmOut;
	}

	public static GameObject LoadQuestMark(Transform tmParent, Vector3 vPos) {
		UnityEngine.Object obj = Resources.Load("Etc/feb_mark_quest_ani");
		if(obj == null && D.L) Debug.LogError("QuestMark load error!");

		GameObject gmOut = Object.Instantiate(obj) as GameObject;
		Transform tm = gmOut.transform;
		tm.parent = tmParent;
		tm.localPosition = vPos;
		
		return gmOut;
	}

	public static GameObject LoadNewMark(Transform tmParent, Vector3 vPos) {
		UnityEngine.Object obj = Resources.Load("Etc/feb_mark_new_ani");
		if(obj == null && D.L) Debug.LogError("NewMark load error!");

		GameObject gmOut = Object.Instantiate(obj) as GameObject;
		Transform tm = gmOut.transform;
		tm.parent = tmParent;
		tm.localPosition = vPos;
		
		return gmOut;
	}

	public static GameObject LoadInfoMark(Transform tmParent, Vector3 vPos) {
		UnityEngine.Object obj = Resources.Load("Etc/feb_mark_information");
		if(obj == null && D.L) Debug.LogError("InfoMark load error!");
		
		GameObject gmOut = Object.Instantiate(obj) as GameObject;
		Transform tm = gmOut.transform;
		tm.parent = tmParent;
		tm.localPosition = vPos;
		
		return gmOut;
	}

	/// <summary>
	/// Rotation is assigned before position; both are local to tmParent.
	/// </summary>
	public static GameObject LoadArrow(Transform tmParent, Vector3 vPos, Quaternion qtRot) {
		UnityEngine.Object obj = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if(obj == null && D.L) Debug.LogError("feb_arrow_01 load error");

		GameObject gmOut = Object.Instantiate(obj) as GameObject;
		Transform tm = gmOut.transform;
		tm.parent = tmParent;
		tm.localRotation = qtRot;
		tm.localPosition = vPos;
		
		return gmOut;
	}

	/// <summary>
	/// Visible area of an orthographic camera in world units: height is twice orthographicSize and
	/// width is height times aspect. Example: size 5 and aspect 1.6 give 16 by 10.
	/// </summary>
	public static void GetResolutionWorldSpace(Camera camera, out Vector2 vSize) {
		float h = camera.orthographicSize * 2;
		vSize.x = h * camera.aspect;
		vSize.y = h;
	}

	/// <summary>
	/// fRatioX is a fraction of the visible width measured inward from the anchored edge. With a
	/// 16-wide view and ratio 0.25, Left gives -8 + 4 = -4 and Right gives 8 - 4 = 4. An anchor
	/// with neither horizontal bit gives 0, the centre.
	/// </summary>
	public static float GetWorldPosX(Camera camera, uint uiAnchor, float fRatioX) {		
		float fOutX = 0;

		Vector2 vSize;
		GetResolutionWorldSpace(camera, out vSize);

		if((uiAnchor & ScrAnchorLeft) == ScrAnchorLeft)
			fOutX = vSize.x * -0.5f + vSize.x * fRatioX;
		else if((uiAnchor & ScrAnchorRight) == ScrAnchorRight)
			fOutX = vSize.x * 0.5f - vSize.x * fRatioX;

		return fOutX;
	}

	/// <summary>
	/// Same as GetWorldPosX but vertical: Top counts down from +h/2 and Bottom counts up from -h/2.
	/// With no vertical bit the result is 0.
	/// </summary>
	public static float GetWorldPosY(Camera camera, uint uiAnchor, float fRatioY) {		
		float fOutY = 0;
		
		Vector2 vSize;
		GetResolutionWorldSpace(camera, out vSize);

		if((uiAnchor & ScrAnchorTop) == ScrAnchorTop)
			fOutY = vSize.y * 0.5f - vSize.y * fRatioY;
		else if((uiAnchor & ScrAnchorBottom) == ScrAnchorBottom)
			fOutY = vSize.y * -0.5f + vSize.y * fRatioY;
			
		return fOutY;
	}

	public static Vector2 GetWorldPos(Camera camera, uint uiAnchor, float fRatioX, float fRatioY) {
		Vector2 vPos;
		vPos.x = GetWorldPosX(camera, uiAnchor, fRatioX);
		vPos.y = GetWorldPosY(camera, uiAnchor, fRatioY);
		
		return vPos;
	}

	/// <summary>
	/// World units per screen pixel, measured horizontally. Example: a 16-unit view on a 1280-pixel
	/// screen gives 0.0125.
	/// </summary>
	public static float GetWorldPosPerPixel(Camera camera) {
		Vector2 vResolution;
		GetResolutionWorldSpace(camera, out vResolution);
				
		return vResolution.x / Screen.width;
	}

	public static string GetDate8Now() {
		return SafeDate8(System.DateTime.Today);
	}

	public static string SafeDate8(System.DateTime d) {
		return d.ToString("yyyyMMdd");
	}

	/// <summary>
	/// Subtracts left_time seconds, so 90 gives the moment 90 seconds before now. The Str variants
	/// format the result like SafeDateStr.
	/// </summary>
	public static System.DateTime GetLeftTimeDate(int left_time)
	{		
		return System.DateTime.Now.AddSeconds(-left_time);
	}
	public static string GetLeftTimeDateStr(int left_time)
	{		
		return System.DateTime.Now.AddSeconds(-left_time).ToString("yyyy-MM-dd HH:mm:ss");
	}
	public static System.DateTime GetLeftTimeDate(int left_time, System.DateTime date)
	{		
		return date.AddSeconds(-left_time);
	}
	public static string GetLeftTimeDateStr(int left_time, System.DateTime date)
	{		
		return date.AddSeconds(-left_time).ToString("yyyy-MM-dd HH:mm:ss");
	}
	
	public static string SafeDateStr(System.DateTime d) {
		return d.ToString("yyyy-MM-dd HH:mm:ss");
	}

	public static string DefaultDateStr { get { return "2012-01-01"; } }
	public static System.DateTime DefaultDate { get { return new System.DateTime(2012, 1, 1); } }

	/// <summary>
	/// Any string that DateTime.TryParse rejects, including null, gives DefaultDate instead of
	/// throwing.
	/// </summary>
	public static System.DateTime SafeDateParse(string str) {
		System.DateTime d;
		if(System.DateTime.TryParse(str, out d))
			return d;

		return DefaultDate;
	}

	/// <summary>
	/// null gives an empty string. Other input is Base64-decoded and then read as UTF-8 text.
	/// </summary>
	public static string SafeBase64ToString(string s) {
		if(s == null)
			return string.Empty;

		byte[] b = System.Convert.FromBase64String(s);

		if(b == null)
			return string.Empty;
		
		return System.Text.Encoding.UTF8.GetString(b);
	}

	// Object Fade-in, Fade-out
	public static void SetSpriteAlphaRecursive(Transform tmParent, float fAlpha) {
		SpriteBase spr = tmParent.GetComponent<SpriteBase>();
		if(spr) {
			Color cTmp = spr.Color;
			cTmp.a = fAlpha;
			spr.Color = cTmp;
		}

		SpriteText txt = tmParent.GetComponent<SpriteText>();
		if(txt) {
			Color cTmp = txt.Color;
			cTmp.a = fAlpha;
			txt.Color = cTmp;
		}

		foreach(Transform tmChild in tmParent)
			SetSpriteAlphaRecursive(tmChild, fAlpha);
	}

	// UIButton Fade-in, Fade-out
	public static void ChangeButtonAlpha(UIButton btn, float fAlpha) {
		Color cTmp = btn.Color;
		cTmp.a = fAlpha;
		btn.Color = cTmp;
		
		if(null != btn.spriteText) {
			cTmp = btn.spriteText.Color;
			cTmp.a = fAlpha;
			btn.spriteText.Color = cTmp;
		}
	}

	public static void ChangeButtonColor(UIButton btn, Color color) {
		btn.Color = color;
		
		if(null != btn.spriteText) {
			btn.spriteText.Color = color;
		}
	}

	// Set button position
	public static void SetPosition(UIButton btn, uint anchor) {
		SetPosition(btn.renderCamera, btn.transform, anchor, 0, 0);
	}
	public static void SetPosition(UIButton btn, uint anchor, float x, float y) {
		SetPosition(btn.renderCamera, btn.transform, anchor, x, y);
	}
	public static void SetPosition(Camera cam, Transform tm, uint anchor) {
		SetPosition(cam, tm, anchor, 0, 0);
	}
	/// <summary>
	/// Ratios of 0 put the point exactly on the anchored screen corner or edge. x and y are then
	/// added as world-unit offsets, and the transform's current z is kept. Example: Left|Top in a
	/// 16 by 10 view with x = 1 gives (-7, 5).
	/// </summary>
	public static void SetPosition(Camera cam, Transform tm, uint anchor, float x, float y) {
		Vector3 v;
		v = GetWorldPos(cam, anchor, 0, 0);
		v.z = tm.position.z;
		v.x += x;
		v.y += y;
		tm.position = v;
	}

	// Set full size with keep ratio (not avaiable use scroll, use the full size more)
	public static bool SetFullSizeRatio(SpriteRoot sprite) {
		return SetFullSizeRatio(sprite, null);
	}
	/// <summary>
	/// Fits the sprite inside the camera view while keeping its aspect. It tries full width first
	/// and switches to full height if that would overflow. Example: view 16 by 10 and sprite 100 by
	/// 80 give fHY = 12.8 &gt; 10, so the size becomes 12.5 by 10. The result is true when the
	/// fitted size does not fill the whole view.
	/// </summary>
	public static bool SetFullSizeRatio(SpriteRoot sprite, UIPanel panel) {
	    bool bAttachBackground = false;

		Vector2 vSize;
		Camera cam = sprite.RenderCamera;
	    if (null == cam)
	    {
	        // Uses the first registered UI camera when the sprite has none. A null result here is
	        // only logged, and the next lines still use it.
	        cam = UIManager.instance.uiCameras[0].camera;
	        if (null == cam && D.L) Debug.LogError("camera is null");
	    }

		float fX, fHY;
		float fHeightFixPerRatio = cam.orthographicSize * 2;
		fX = fHeightFixPerRatio * cam.aspect;
		fHY = sprite.height * (fX / sprite.width);

		if(fHY > fHeightFixPerRatio) {		
			vSize.y = fHeightFixPerRatio;
			vSize.x = sprite.width * (vSize.y / sprite.height);
		}
		else {
			vSize.x = fX;
			vSize.y = fHY;
		}

		sprite.SetSize(vSize.x, vSize.y);

		if(!MathUtil.IsFloatValueEqual(vSize.x, fX) || !MathUtil.IsFloatValueEqual(vSize.y, fHeightFixPerRatio))
			bAttachBackground = true;

		return bAttachBackground;
	}

	/// <summary>
	/// Instantiates a background sprite as a child of the given sprite, 0.1 units behind it along
	/// z. It sizes the background to 1.1 times the camera view so the edges stay covered, and
	/// registers it with the panel when one is given.
	/// </summary>
	static void AttachBackground(Camera c, SpriteRoot sprite, UIPanel panel) {
		UnityEngine.Object obj = Resources.Load("Etc/BlankBG");
		if(null == obj) {
			if(D.L) Debug.LogError("Resources.Load(Etc/BlankBG) fail");
			return;
		}
		
        GameObject bg = Object.Instantiate(obj) as GameObject;
        PackedSprite comBG = bg.GetComponent<PackedSprite>();
        comBG.RenderCamera = c;
        comBG.transform.parent = sprite.transform;
        comBG.transform.localPosition = new Vector3(0, 0, 0.1f);
		
		SetFullSizeMore(comBG, 1.1f);
		
		if(panel)
			panel.AddChild(bg);
	}

	// Set full size (many time, check the camera)
	public static void SetFullSize(SpriteRoot img) {
		SetFullSizeMore(img, 1);
	}
	
	// Set full size more - magnifying the size of the object (ex, parameter is 1 equal SetFullSize)
	public static void SetFullSizeMore(SpriteRoot img, float more)
	{
		Camera cam = img.RenderCamera;
        if (null == cam)
        {
			cam = UIManager.instance.uiCameras[0].camera;
	        if (null == cam)
	        {
		        if (D.L) Debug.LogError("camera is null");
		        return;
			}
        }

		Vector2 vSize;
		vSize = new Vector2();
		vSize.y = cam.orthographicSize * 2;
		vSize.x = vSize.y * cam.aspect;
		vSize = vSize * more;
		
		img.SetSize(vSize.x, vSize.y);
	}

	// Set Full height for fixed width
	public static void SetFullHeight(SpriteRoot btn) {
		Camera cam = btn.RenderCamera;
		if(null == cam) {
			cam = UIManager.instance.uiCameras[0].camera;
			if(null == cam && D.L) Debug.LogError("camera is null");
		}

		Vector2 vSize;
		GetResolutionWorldSpace(cam, out vSize);

		vSize.x = btn.width;
		btn.SetSize(vSize.x, vSize.y);
	}

	// Set Full width for fixed height
	public static void SetFullWidth(SpriteRoot btn) {
		Camera cam = btn.RenderCamera;
		if(null == cam) {
			cam = UIManager.instance.uiCameras[0].camera;
			if(null == cam && D.L) Debug.LogError("camera is null");
		}

		Vector2 vSize;
		GetResolutionWorldSpace(cam, out vSize);

		vSize.y = btn.height;
		btn.SetSize(vSize.x, vSize.y);
	}

	// Setting the getting larger then scaling
	public static void SetResize3x3(MonoBehaviour obj) {
		foreach(SpriteRoot spr in obj.gameObject.GetComponentsInChildren<SpriteRoot>()) {
			if( spr.meshType == SpriteRootMeshType.Custom ) {
				spr.SetCustomMeshResize3x3();
			}
		}
	}
	// Setting the getting larger then scaling
	public static void SetResize3x3(SpriteRoot btn) {
		btn.SetCustomMeshResize3x3();
	}
	
	public static void SetResize2x2(SpriteRoot img, float ratio) {
		img.SetCustomMeshResizeBar(ratio);
	}
	
	// Setting the circle image with quarter of image ( Arc )
	public static void SetQuarterImageToCircle(SpriteRoot img) {
		img.SetCustomMeshCircle();
	}
	// Setting the half image with 2x2 ( for HP bar )
	public static void SetHalfImageToBar(SpriteRoot img) {
		img.SetCustomMeshLeft2Right();
	}
	// Setting the mirror image with 2x2
	public static void SetMirrorUpDown(SpriteRoot img) {
		img.SetCustomMeshUp2Down();
	}
	// Cropping the image with fixed ratio (default state 0 ~ 1)
	public static void CropImage(SpriteRoot img, CropAnchor eAnchorU, CropAnchor eAnchorV, float fRatioX, float fRatioY)
	{		
		Vector3[] vertices = img.GetVertices();
		
		// The original left (vertex 0) and right (vertex 2) x positions are saved before scaling
		// so the Left and Right cases can move the edge back to where it was.
		float fPreFixedX = vertices[0].x, fAftFixedX = vertices[2].x;

		// Vertices are scaled about the local origin. Vertically they are never moved back
		// afterward, so a vertical crop always shrinks toward the centre while the UVs follow
		// eAnchorV.
		vertices[0].x *= fRatioX; vertices[1].x *= fRatioX; vertices[2].x *= fRatioX; vertices[3].x *= fRatioX;
		vertices[0].y *= fRatioY; vertices[1].y *= fRatioY; vertices[2].y *= fRatioY; vertices[3].y *= fRatioY;

		int[] triangles = new int[4] { 0, 1, 2, 3 };

		Rect uv = img.GetUVs();
		float fUvLeft = uv.x, fUvRight = uv.x + uv.width;
		float fUvBottom = uv.y, fUvTop = uv.y + uv.height;		
		float fWidthFix = fUvRight - fUvLeft;
		float fHeightFix = fUvTop - fUvBottom;
		// Half of the UV span that is removed, used by the Center cases. Example: UV width 1 and
		// ratio 0.5 give 0.25 on each side.
		float fGapXHalf = ((fWidthFix) - (fWidthFix * fRatioX)) * 0.5f;
		float fGapYHalf = ((fHeightFix) - (fHeightFix * fRatioY)) * 0.5f;
		
		float fUvX = 0, fUvXWidth = 0;
		switch(eAnchorU) {
		case CropAnchor.Left:
			// Left: with the quad spanning -50..50 and a ratio of 0.5, vertex 0 moves to -25, so
			// every vertex shifts by 25 back to -50..0. The UVs keep the left part, 0..0.5 of a
			// 0..1 range.
			fPreFixedX -= vertices[0].x;
			fPreFixedX = System.Math.Abs(fPreFixedX);			
			vertices[0].x -= fPreFixedX; vertices[1].x -= fPreFixedX; vertices[2].x -= fPreFixedX; vertices[3].x -= fPreFixedX;
			
			fUvX = fUvLeft;
			fUvXWidth = fUvRight - (fWidthFix - (fWidthFix * fRatioX));
			break;
		case CropAnchor.Center:
			fUvX = fUvLeft + fGapXHalf;
			fUvXWidth = fUvRight - fGapXHalf;
			break;
		case CropAnchor.Right:
			// Right: the mirror of Left. The right edge is restored (0..50 in the same example)
			// and the UVs keep 0.5..1.
			fAftFixedX -= vertices[2].x;
			fAftFixedX = System.Math.Abs(fAftFixedX);			
			vertices[0].x += fAftFixedX; vertices[1].x += fAftFixedX; vertices[2].x += fAftFixedX; vertices[3].x += fAftFixedX;
			
			fUvX = fUvLeft + (fWidthFix - (fWidthFix * fRatioX));
			fUvXWidth = fUvRight;
			break;
		// For an unsupported anchor the error is only logged, and both horizontal UVs stay 0.
		default:
	        if (D.L) Debug.LogError("AnchorU error! (" + eAnchorU + ")");
			break;
		}


		float fUvY = 0, fUvYHeight = 0;
		switch(eAnchorV) {
		case CropAnchor.Top:
			fUvY = fUvBottom + (fHeightFix - (fHeightFix * fRatioY));
			fUvYHeight = fUvTop;
			break;
		case CropAnchor.Center:
			fUvY = fUvBottom + fGapYHalf;
			fUvYHeight = fUvTop - fGapYHalf;
			break;
		case CropAnchor.Bottom:
			fUvY = fUvBottom;
			fUvYHeight = fUvTop - (fHeightFix - (fHeightFix * fRatioY));
			break;
		default:
	        if (D.L) Debug.LogError("AnchorV error! (" + eAnchorV + ")");
			break;
		}

		// UV order is top-left, bottom-left, bottom-right, top-right, matching vertex indices 0 to
		// 3.
		Vector2[] uvs = new Vector2[4] {
			new Vector2(fUvX, fUvYHeight), new Vector2(fUvX, fUvY),
			new Vector2(fUvXWidth, fUvY), new Vector2(fUvXWidth, fUvYHeight)
		};
		
		Color c = img.color;
		Color[] colors = new Color[4] {c, c, c, c};
		
		// Clear empties the existing mesh before the new arrays are assigned. The four indices are
		// then drawn as a single quad in submesh 0, with each vertex given the sprite's colour.
		Mesh m = img.GetComponent<MeshFilter>().mesh;
		m.Clear();
		m.vertices = vertices;
		m.uv = uvs;
		m.colors = colors;

		m.SetIndices(triangles, MeshTopology.Quads, 0);
	}
	
	public static void SetRenderCamera(MonoBehaviour mono) {
		SetRenderCamera(UIManager.instance.uiCameras[0].camera, mono);
	}

	/// <summary>
	/// Assigns the camera to every SpriteRoot and SpriteText under the object, the object itself
	/// included.
	/// </summary>
	public static void SetRenderCamera(Camera camera, MonoBehaviour mono) {
		SpriteRoot[] sr = mono.gameObject.GetComponentsInChildren<SpriteRoot>();
		foreach(SpriteRoot childSr in sr) {
			childSr.RenderCamera = camera;
		}
		
		SpriteText[] st = mono.gameObject.GetComponentsInChildren<SpriteText>();
		foreach(SpriteText childSt in st) {
			childSt.RenderCamera = camera;
		}
	}

	/// <summary>
	/// Each EZScreenPlacement gets the camera and then UpdateCamera is called, so its placement is
	/// computed again against the new camera.
	/// </summary>
	public static void SetScreenPlacement(MonoBehaviour mono, Camera cam) {
		EZScreenPlacement[] ezs = mono.gameObject.GetComponentsInChildren<EZScreenPlacement>();
		foreach(EZScreenPlacement ez in ezs) {
			ez.RenderCamera = cam;
			ez.UpdateCamera();
		}
	}

	/// <summary>
	/// Sets the local position to a screen edge or the centre of an orthographic view, half extents
	/// being orthographicSize times aspect by orthographicSize. z is always 0, and an unmatched
	/// align value leaves that axis at 0.
	/// </summary>
	public static void SetScreenPlacement(Camera cam, Transform tm, SCREEN_HORIZONTAL_ALIGN eHorizontal, SCREEN_VERTICAL_ALIGN eVertical) {
		
		float screenR = cam.orthographicSize * cam.aspect;
		float screenL = -screenR;
		float screenT = cam.orthographicSize;
		float screenB = -screenT;
		Vector3 pos = Vector3.zero;
		
		switch(eHorizontal) {
		case SCREEN_HORIZONTAL_ALIGN.LEFT:
			pos.x = screenL;
			break;
			
		case SCREEN_HORIZONTAL_ALIGN.RIGHT:
			pos.x = screenR;
			break;
			
		case SCREEN_HORIZONTAL_ALIGN.CENTER:
			pos.x = 0;
			break;
		}
		
		switch(eVertical) {
		case SCREEN_VERTICAL_ALIGN.TOP:
			pos.y = screenT;
			break;
			
		case SCREEN_VERTICAL_ALIGN.BOTTOM:
			pos.y = screenB;
			break;
			
		case SCREEN_VERTICAL_ALIGN.CENTER:
			pos.y = 0;
			break;
		}
		
		tm.localPosition = pos;
	}

	// File Utility /////////////////////////////////////////////////
	public static bool IsExistsFile(string path) {
		try {
			StreamReader sr = new StreamReader(path);
			sr.Close();
			
			return true;
		} catch(System.Exception) {
			return false;
		}
	}
	/// <summary>
	/// Creates an empty file under Application.persistentDataPath. StreamWriter truncates an
	/// existing file, and any exception is swallowed.
	/// </summary>
	public static void CreateFile(string fname) {
		try {
 			string p = Application.persistentDataPath + "/" + fname;
 			StreamWriter sw = new StreamWriter(p);
 			sw.Close();
 		} catch(System.Exception) {
		}
	}

	/// <summary>
	/// curtime is clamped to maxtime, and equal times return maxval directly. The interpolator gets
	/// the start value and the change (maxval - startval) rather than the end value.
	/// </summary>
	public static float Interpolation(EZAnimation.EASING_TYPE type, float curtime, float maxtime, float startval, float maxval)
	{
		if(curtime == maxtime) return maxval;
		
		EZAnimation.Interpolator inter = EZAnimation.GetInterpolator(type);
		
		if( maxtime < curtime )
			curtime = maxtime;
		
		float val = maxval - startval;
		return inter(curtime, startval, val, maxtime);
	}

	// allow to call button's methodToInvoke (all button's methodToInvoke is same)
	public static void SetButtonScript(MonoBehaviour o) {
		UIButton[] btns = o.GetComponentsInChildren<UIButton>();
		foreach(UIButton btn in btns) {
			if(btn.methodToInvoke.Length <= 0)
				continue;
				
			btn.scriptWithMethodToInvoke = o;
		}
	}

	// create and return longs array with only 1 value
	public static long[] MakeLongs(long n)
	{
		long[] arr = {n};
		return arr;
	}

	// get Json data safety
	public static string GetFieldSafe(JSONObject p, string name)
	{
		JSONObject sub = p.GetField(name);
		if(sub == null) { return string.Empty; }
		
		string val = sub.str;
		if(val == null) { return string.Empty; }
		
		return val;
	}

	// buf to human readable hex (c array format)
	public static string HexToString(byte[] buf, int size) {
		if(buf.Length < size)
			size = buf.Length;

		string ret = string.Format("[{0}] = ", size);
		ret += "{ ";
		for(int i = 0; i < size; i++) {
			ret += string.Format("0x{0:x2}, ",(int)(buf[i]));
		}
		ret += " };";
		
		return ret;
	}
	
	// make hub uid [300000000:500000000] and negative
	public static long MakeHubUID(string hub_id)
	{
		if(hub_id.ToLower() == "dev-pc")
			hub_id = "fishingmac";

		byte[] b = System.Text.Encoding.UTF8.GetBytes(hub_id);

		long ret = 300000000;
		ret += hub_id.Length * 10000;

		for(int i = 0; i < b.Length; i++) {
			ret += i * 1000;
			ret += b[i] * i;
		}

		ret *= -1;
		if(D.L) Debug.Log("MakeHubUID: id=" + hub_id + ", uid=" + ret);
		return ret;
	}
	
	/// <summary>
	/// Picks one of two fixed image addresses by whether hubuid is even.
	/// </summary>
	public static string MakeAvatarURL(long hubuid) {
		if(hubuid % 2 == 0)
			return "http://cfile25.uf.tistory.com/image/143F8B355090E88C15593C";
		else
			return "http://cfile25.uf.tistory.com/image/182139355090E88C2B4D05";
	}

	/// <summary>
	/// FileMode.Create overwrites any existing file. Write failures are logged and return false.
	/// </summary>
	public static bool SaveBytes(byte[] data, string path) {
		try {
			FileStream fs = new FileStream(path, FileMode.Create);
			fs.Seek(0, SeekOrigin.Begin);
			fs.Write(data, 0, data.Length);
			fs.Close();
		}
		catch(System.Exception ex) {
			if(D.L) Debug.LogError("SaveBytes fail: " + ex.Message);
			return false;
		}
		
		return true;
	}


	// For UI button animation (defualt scale 1.2f)
	public static EZTransitionList[] DefaultButtonAnimation() {
		return DefaultButtonAnimation(new Vector3(1.2f, 1.2f, 1.2f));
	}

	public static EZTransitionList[] DefaultButtonAnimation(float scalex, float scaley, float scalez) {
		return DefaultButtonAnimation(Vector3.one, new Vector3(scalex, scaley, scalez));
	}
	
	public static EZTransitionList[] DefaultButtonAnimation(Vector3 vTo) {
		return DefaultButtonAnimation(Vector3.one, vTo);
	}
	
	/// <summary>
	/// Builds four transition lists for the button states. List 0 gets a spring scale to vFrom and
	/// list 2 a spring scale to vTo, both lasting 0.3 seconds. Entry 0 is replaced and CloneAll is
	/// given that index. Lists 1 and 3 keep their unconfigured transitions. The overloads default
	/// vFrom to one and vTo to 1.2 on every axis.
	/// </summary>
	public static EZTransitionList[] DefaultButtonAnimation(Vector3 vFrom, Vector3 vTo) {
	
		EZTransitionList[] arTranList = {
			new EZTransitionList( new EZTransition[] { // Normal -> Over
				new EZTransition("From Over"),
				new EZTransition("From Active"),
				new EZTransition("From Disabled")
			}),
			new EZTransitionList( new EZTransition[] {
				new EZTransition("From Normal"), // Normal -> Active
				new EZTransition("From Active"),
			}),
			new EZTransitionList( new EZTransition[] { // Active -> Normal, Over -> Normal
				new EZTransition("From Normal"),
				new EZTransition("From Over"),
			}),
			new EZTransitionList( new EZTransition[] { // Disable -> Normal
				new EZTransition("From Normal"),
				new EZTransition("From Over"),
				new EZTransition("From Active")
			})
		};
		
		// Normal -> Over
		EZTransition tran = new EZTransition("From Over");
		
		tran.animationTypes = new EZAnimation.ANIM_TYPE [] {EZAnimation.ANIM_TYPE.Scale };
		tran.animParams = new AnimParams[] { new AnimParams(tran) };
		tran.animParams[0].easing = EZAnimation.EASING_TYPE.Spring;
		tran.animParams[0].mode = EZAnimation.ANIM_MODE.To;
		tran.animParams[0].duration = 0.3f;
		tran.animParams[0].vec = vFrom;
		
		arTranList[0].list[0] = tran;
		arTranList[0].CloneAll(0);
		
		// Over -> Normal
		tran = new EZTransition("From Normal");
		
		tran.animationTypes = new EZAnimation.ANIM_TYPE [] {EZAnimation.ANIM_TYPE.Scale };
		tran.animParams = new AnimParams[] { new AnimParams(tran) };
		tran.animParams[0].easing = EZAnimation.EASING_TYPE.Spring;
		tran.animParams[0].mode = EZAnimation.ANIM_MODE.To;
		tran.animParams[0].duration = 0.3f;
		tran.animParams[0].vec = vTo;
		
		arTranList[2].list[0] = tran;
		arTranList[2].CloneAll(0);
		
		return arTranList;
	}

	// For UI button animation ONLY text (defualt scale 1)
	public static EZTransitionList[] DefaultButtonTextAnimation(float scalex, float scaley, float scalez) {
	
		EZTransitionList[] arTranList = {
			new EZTransitionList( new EZTransition[] { // Normal -> Over
				new EZTransition("From Over"),
				new EZTransition("From Active"),
				new EZTransition("From Disabled")
			}),
			new EZTransitionList( new EZTransition[] {
				new EZTransition("From Normal"), // Normal -> Active
				new EZTransition("From Active"),
			}),
			new EZTransitionList( new EZTransition[] { // Active -> Normal, Over -> Normal
				new EZTransition("From Normal"),
				new EZTransition("From Over"),
			}),
			new EZTransitionList( new EZTransition[] { // Disable -> Normal
				new EZTransition("From Normal"),
				new EZTransition("From Over"),
				new EZTransition("From Active")
			})
		};
		
		// Normal -> Over
		EZTransition tran = new EZTransition("From Over");

		tran.animationTypes = new EZAnimation.ANIM_TYPE [] {EZAnimation.ANIM_TYPE.Scale };
		tran.animParams = new AnimParams[] { new AnimParams(tran) };
		tran.animParams[0].easing = EZAnimation.EASING_TYPE.Spring;
		tran.animParams[0].mode = EZAnimation.ANIM_MODE.To;
		tran.animParams[0].duration = 0.3f;
		tran.animParams[0].vec = new Vector3(1.0f, 1.0f, 1.0f);
		
		arTranList[0].list[0] = tran;
		arTranList[0].CloneAll(0);
		
		// Over -> Normal
		tran = new EZTransition("From Normal");

		tran.animationTypes = new EZAnimation.ANIM_TYPE [] {EZAnimation.ANIM_TYPE.Scale };
		tran.animParams = new AnimParams[] { new AnimParams(tran) };
		tran.animParams[0].easing = EZAnimation.EASING_TYPE.Spring;
		tran.animParams[0].mode = EZAnimation.ANIM_MODE.To;
		tran.animParams[0].duration = 0.3f;
		tran.animParams[0].vec = new Vector3(scalex, scaley, scalez);
		
		arTranList[2].list[0] = tran;
		arTranList[2].CloneAll(0);
		
		return arTranList;
	}
	
	public static string GetFullName(MonoBehaviour obj) {
		return GetFullName(obj.transform);
	}
	/// <summary>
	/// Walks up through the parents and prepends each name, giving for example "Root -&gt; Panel
	/// -&gt; Button".
	/// </summary>
	public static string GetFullName(Transform tm) {
		string name = tm.name;

		while( ( tm = tm.parent) != null)
			name = tm.name + " -> " + name;

		return name;
	}
	
	public static void CheckRenderCamera(MonoBehaviour obj, Camera cam) {
	}
	
	/// <summary>
	/// Press moves the cover to layer 13 and tap or release moves it to 14. Following the layer
	/// constants above, that shows and hides it under the popup camera. Other events leave the
	/// layer unchanged.
	/// </summary>
	public static void ChangeButtonCover(POINTER_INFO.INPUT_EVENT evt, GameObject cover) {
		if(evt == POINTER_INFO.INPUT_EVENT.PRESS)
			cover.layer = 13;
		else if(evt == POINTER_INFO.INPUT_EVENT.TAP || evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
			cover.layer = 14;
	}
	
	/// <summary>
	/// Progress ratio after a delay: 0 before the delay, then (r - delay) / max, capped at 1.
	/// Example: r = 1.5, delay = 0.5 and max = 2 give 0.5.
	/// </summary>
	public static float SetLimitValue(float r, float delay, float max)
	{
		if( delay > r ) return 0;
		
		float fRatio = ( r - delay ) / max;
		if( fRatio > 1.0f ) return 1.0f;
		
		return fRatio;
	}

	// sort by descending order
	public static void SortPointRank(FishingPointRankData[] arr) {
		for(int i = 0; i < arr.Length; i++) {
			for(int j = i+1; j < arr.Length; j++) {
				FishingPointRankData t = arr[j];
				if(arr[i].m_nPoint <= t.m_nPoint) {
					arr[j] = arr[i];
					arr[i] = t;
				}
			}
		}
	}
  
	// Fisher–Yates shuffle
	public static void Shuffle<T>(T[] arr)
	{
		// Unity's integer Random.Range excludes its upper bound, so r runs from i to Length - 1.
		// The last element is skipped because it has nothing left to swap with.
		for(int i = 0; i < arr.Length; i++) {
			T t = arr[i];
			if(i+1 < arr.Length) {
				int r = Random.Range( i, arr.Length ); 
				arr[i] = arr[r];
				arr[r] = t;
			}
		}
	}

	// get value between min and max by ratio(0~1)
	public static float GetRatio(float r, float min, float max)
	{
		// Normalises r into 0..1 between min and max. Example: r = 15 with min 10 and max 20 gives
		// 0.5, and values outside the range are clamped.
		float ret = ((r - min) / (max - min));
		if(ret < 0)
			ret = 0;
		if(ret > 1)
			ret = 1;

		return ret;
	}

	/// <summary>
	/// Checks direct children only, for one on layer 13.
	/// </summary>
	public static bool IsExistsStamp(Transform tm) {
		for(int i = 0; i < tm.childCount; i++) {
			if(tm.GetChild(i).gameObject.layer == 13)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Clamps the length to the end of the string. Example: "abcdef" with start 4 and length 10
	/// gives "ef". A start at or past the end gives an empty string.
	/// </summary>
	public static string SafeSubstring(string s, int start, int len) {
		if(s == null)
			return string.Empty;
		
		if(start >= s.Length)
			return string.Empty;
			
		if(start + len >= s.Length)
			len = s.Length - start;
			
		return s.Substring(start, len);
	}
	
	/// <summary>
	/// Hashes the file's contents and returns 32 uppercase hex digits.
	/// </summary>
	public static string MD5HashFunc (string filepath)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		FileStream file = new System.IO.FileStream(filepath, System.IO.FileMode.Open);
		byte [] retVal = (new System.Security.Cryptography.MD5CryptoServiceProvider()).ComputeHash(file);
		file.Close();
 
 		for (int i = 0; i < retVal.Length; i++) sb.Append(retVal[i].ToString("X2"));
		return sb.ToString();
	}

	public static void ResizeIcon(GameObject go) {
		if(go == null)
			return;

		SpriteRoot sr = go.GetComponent<SpriteRoot>();
		ResizeIcon(sr);
	}
	/// <summary>
	/// Scales the longer side to 24 units and keeps the aspect. Example: 48 by 32 becomes 24 by 16,
	/// and a square uses the height branch.
	/// </summary>
	public static void ResizeIcon(SpriteRoot sr) {
		if(sr == null)
			return;

		float SIZE = 24.0f;
		if(sr.width > sr.height) {
			float scale = SIZE / sr.width;
			sr.SetSize(sr.width * scale, sr.height * scale);
		}
		else {
			float scale = SIZE / sr.height;
			sr.SetSize(sr.width * scale, sr.height * scale);
		}
	}
	/// <summary>
	/// max = 0 is logged and treated as complete (1). Otherwise cur/max is clamped to 0..1, so 3
	/// and 4 give 0.75.
	/// </summary>
	public static float GetRatioInt(int cur, int max) {
		if(max == 0) {
			if(D.L) Debug.LogError("GetRatioInt: max == 0");
			return 1.0f;
		}
		
		float f = cur;
		float d = max;
		
		float ret = (f / d);
		if(ret > 1.0f) ret = 1.0f;
		if(ret < 0.0f) ret = 0.0f;
		
		return ret;
	}
	
	/// <summary>
	/// Setting renderer.material gives this renderer its own material instance, so other text
	/// meshes that share the original material keep their colour.
	/// </summary>
	public static void SetTextMeshColor(TextMesh text, Color c) {
		if(text == null)
			return;

		text.renderer.material.color = c;
	}
	
	// parse
	public static Dictionary<string, string> ParsingKV(string script) {
		Dictionary<string, string> dic = new Dictionary<string, string>();
		string[] splitOut = script.Split('\n');
		foreach(string s in splitOut) {
			int ei = s.IndexOf('=');
			if(ei <= 0)
				continue;
			
			string k = s.Substring(0, ei);
			string v = s.Substring(ei+1);
			
			dic[k] = v;
		}
		
		return dic;
	}
}
