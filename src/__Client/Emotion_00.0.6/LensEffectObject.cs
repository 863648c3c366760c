using UnityEngine;

/// <summary>
/// 렌즈 효과 오브젝트 (씬의 "LensEffectObject" 태그). 인게임에서는 자리만 차지한다.
/// </summary>
public class LensEffectObject : MonoBehaviour
{
}
