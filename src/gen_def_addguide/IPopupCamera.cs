using UnityEngine;

/// <summary>
/// 팝업 카메라. PopupCameraManager 의 스택에 올라가며, 뒤로가기(Escape) 때 맨 위 팝업의 OnEscape 가 불린다.
/// </summary>
public interface IPopupCamera
{
	Camera GetCamera();
	void OnEscape();
}
