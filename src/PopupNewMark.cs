/*
 * Rocks a new-mark badge around z on a one-second loop. Awake caches the transform and builds a
 * LoopAnimation whose callback computes the angle from the loop value, with -5 and 10 passed to
 * the easing helper; Update advances it every frame. Instantiate loads the badge prefab from
 * Resources and returns null if loading, instantiating or finding the component fails.
 */
using UnityEngine;

public class PopupNewMark : MonoBehaviour
{
    [HideInInspector]
    public Transform m_tm;
    LoopAnimation m_ani;

    void Awake()
    {
        m_tm = this.transform;
        m_ani = new LoopAnimation(1f, (float v)=>{
            float r = UnityUtil.Interpolation((EZAnimation.EASING_TYPE)18, v, 1f, -5f, 10f);
            m_tm.localRotation = Quaternion.Euler(0, 0, r);
        });
    }

    void Update() {
        m_ani.Update();
    }

    public static PopupNewMark Instantiate()
    {
        Object res = Resources.Load("UI/PopupPanel/PopupNewMark");
        if(null == res)
        {
            if (D.L)
            {
                Debug.LogError("PopupNewMark.Instantiate fail: Resources.Load()");
            }
            return null;
        }
        GameObject go = Object.Instantiate(res) as GameObject;
        if(null == (Object)go)
        {
            if (D.L)
            {
                Debug.LogError("PopupNewMark.Instantiate fail: GameObject.Instantiate()");
            }
            return null;
        }
        PopupNewMark comp = go.GetComponent<PopupNewMark>();
        if(null == (Object)comp)
        {
            if (D.L)
            {
                Debug.LogError("PopupNewMark.Instantiate fail: go.GetComponent<PopupNewMark>()");
            }
            return null;
        }
        return comp;
    }
}
