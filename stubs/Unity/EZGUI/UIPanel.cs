// Stand-in for EZ GUI's panels and transitions (UIPanelBase, UIPanel, UIPanelManager.SHOW_MODE, EZTransition,
// EZTransitionList, AnimParams): a panel's BringIn shows it and Dismiss hides it (activates / deactivates its GameObject);
// transitions keep their animation settings.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelManager
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

public class AnimParams
{
	public EZAnimation.ANIM_MODE mode = EZAnimation.ANIM_MODE.To;
	public EZAnimation.EASING_TYPE easing = EZAnimation.EASING_TYPE.Linear;
	public float duration;
	public Vector3 vec;
	public Vector3 vec2;

	EZTransition m_transition;

	public AnimParams(EZTransition owner) { m_transition = owner; }

	internal AnimParams CopyFor(EZTransition owner)
	{
		AnimParams p = new AnimParams(owner);
		p.mode = mode; p.easing = easing; p.duration = duration; p.vec = vec; p.vec2 = vec2;
		return p;
	}
}

public class EZTransition
{
	public string name;
	public EZAnimation.ANIM_TYPE[] animationTypes = new EZAnimation.ANIM_TYPE[0];
	public AnimParams[] animParams = new AnimParams[0];

	public EZTransition(string name) { this.name = name; }

	internal void CopyFrom(EZTransition src)
	{
		animationTypes = (EZAnimation.ANIM_TYPE[])src.animationTypes.Clone();
		animParams = new AnimParams[src.animParams.Length];
		for (int i = 0; i < animParams.Length; i++) animParams[i] = src.animParams[i].CopyFor(this);
	}
}

public class EZTransitionList
{
	public EZTransition[] list;

	public EZTransitionList(EZTransition[] list) { this.list = list; }

	// Copies the animations of list[source] into every other transition of the list.
	public void CloneAll(int source)
	{
		for (int i = 0; i < list.Length; i++)
			if (i != source) list[i].CopyFrom(list[source]);
	}
}

public class UIPanelBase : MonoBehaviour
{
	// One transition per SHOW_MODE, each with one animation's settings, as the panels' inspector set-up has.
	public EZTransitionList transitions = NewTransitions();

	List<GameObject> m_children = new List<GameObject>();
	List<GameObject> m_subjects = new List<GameObject>();

	static EZTransitionList NewTransitions()
	{
		string[] names = { "Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back" };
		EZTransition[] list = new EZTransition[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = new EZTransition(names[i]);
			list[i].animParams = new AnimParams[] { new AnimParams(list[i]) };
		}
		return new EZTransitionList(list);
	}

	public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode) { return transitions.list[(int)mode]; }

	public virtual void BringIn() { gameObject.SetActive(true); }
	public virtual void Dismiss() { gameObject.SetActive(false); }

	public void AddChild(GameObject go) { if (!m_children.Contains(go)) m_children.Add(go); }
	public void AddSubject(GameObject go) { if (!m_subjects.Contains(go)) m_subjects.Add(go); }
}

public class UIPanel : UIPanelBase
{
}
