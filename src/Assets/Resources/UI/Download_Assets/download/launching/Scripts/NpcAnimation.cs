/*
 * Animates an NPC face with two coroutines that step the eye and mouth sprites through fixed
 * frames, pausing on each, and then restart themselves by name after a random delay. Awake stores
 * this component in the Instance field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcAnimation : MonoBehaviour
{
    public NpcAnimation Instance;

    public PackedSprite m_spriteEyes;
    public PackedSprite m_spriteMouth;
    public void PlayFaceAnimation(bool bStart)
    {
    }

    private void Awake()
    {
        Instance = this;
    }

    void Start ()  
    {
    }

	void Update ()
    {
	}

    private IEnumerator EyesAnimation(float fWaitingTime)
    {
        yield return new WaitForSeconds(fWaitingTime);
        // Steps frames 2, 1, 0, 1, 2, with PauseAnim holding each one; after the initial wait a
        // cycle takes 0.1+0.05+0.1+0.05 = 0.3 s.
        m_spriteEyes.PlayAnim(2);
        m_spriteEyes.PauseAnim();
        yield return new WaitForSeconds(0.1f);
        m_spriteEyes.PlayAnim(1);
        m_spriteEyes.PauseAnim();
        yield return new WaitForSeconds(0.05f);
        m_spriteEyes.PlayAnim(0);
        m_spriteEyes.PauseAnim();
        yield return new WaitForSeconds(0.1f);
        m_spriteEyes.PlayAnim(1);
        m_spriteEyes.PauseAnim();
        yield return new WaitForSeconds(0.05f);
        m_spriteEyes.PlayAnim(2);
        m_spriteEyes.PauseAnim();
        float fNextTime = Random.Range(0.0f, 2.0f);
        // Restarting by string name means StopCoroutine("EyesAnimation") can halt the loop; the
        // next cycle starts after 0 to 2 s.
        StartCoroutine("EyesAnimation", fNextTime);
    }

    private IEnumerator MouthAnimation(float fWaitingTime)
    {
        yield return new WaitForSeconds(fWaitingTime);
        // Steps frames 0, 1, 2, 1, 0 over 0.08+0.03+0.08+0.03 = 0.22 s.
        m_spriteMouth.PlayAnim(0);
        m_spriteMouth.PauseAnim();
        yield return new WaitForSeconds(0.08f);
        m_spriteMouth.PlayAnim(1);
        m_spriteMouth.PauseAnim();
        yield return new WaitForSeconds(0.03f);
        m_spriteMouth.PlayAnim(2);
        m_spriteMouth.PauseAnim();
        yield return new WaitForSeconds(0.08f);
        m_spriteMouth.PlayAnim(1);
        m_spriteMouth.PauseAnim();
        yield return new WaitForSeconds(0.03f);
        m_spriteMouth.PlayAnim(0);
        m_spriteMouth.PauseAnim();
        // The next cycle starts within 0 to 1 s, a shorter gap than the eyes' 0 to 2 s.
        float fNextTime = Random.Range(0.0f, 1.0f);
        StartCoroutine("MouthAnimation", fNextTime);
    }
}
