// Stand-in for EZ GUI's controls (IUIObject, POINTER_INFO, AutoSpriteControlBase, UIButton, UIStateToggleBtn, UISlider,
// UIScrollKnob, UIProgressBar, UITextField): controls keep their state and call their delegates; a UIButton is pressed by
// the host through Press() (or a SendMessage("Press")), which plays a tap as EZ GUI does.
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IUIListObject : IUIObject
{
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, TAP_UP, RELEASE_UI, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	public Vector3 devicePos;
	public Vector3 origPos;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	public SpriteText spriteText;

	protected bool m_controlIsEnabled = true;
	protected EZInputDelegate m_inputDelegate;
	protected EZValueChangedDelegate m_changeDelegate;
	string m_text = "";

	GameObject IUIObject.gameObject { get { return gameObject; } }
	Transform IUIObject.transform { get { return transform; } }

	public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }

	// The text lives in the control's SpriteText; a control without one keeps it itself.
	public virtual string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set { if (spriteText != null) spriteText.Text = value; else m_text = value ?? ""; }
	}

	public void AddInputDelegate(EZInputDelegate del) { m_inputDelegate += del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { m_changeDelegate += del; }

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null) spriteText.Hide(tf);
	}

	protected void CallInputDelegate(POINTER_INFO.INPUT_EVENT evt, Vector3 pos)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.devicePos = pos;
		ptr.origPos = pos;
		if (m_inputDelegate != null) m_inputDelegate(ref ptr);
	}

	protected void CallChangeDelegate() { if (m_changeDelegate != null) m_changeDelegate(this); }
}

public class UIButton : AutoSpriteControlBase
{
	public string methodToInvoke = "";
	public MonoBehaviour scriptWithMethodToInvoke;
	public EZTransitionList[] transitions;

	public EZTransitionList[] Transitions { get { return transitions; } set { transitions = value; } }

	public string LocalizedText
	{
		get { return Text; }
		set
		{
			if (spriteText != null) spriteText.LocalizedText = value;
			else Text = (SpriteText.Localize != null && value != null) ? SpriteText.Localize(value) : value;
		}
	}

	public Color OutlineLineColor
	{
		get { return spriteText != null ? spriteText.OutlineLineColor : Color.black; }
		set { if (spriteText != null) spriteText.OutlineLineColor = value; }
	}

	public Color OutlineTextColor
	{
		get { return spriteText != null ? spriteText.OutlineTextColor : Color.white; }
		set { if (spriteText != null) spriteText.OutlineTextColor = value; }
	}

	// A tap on the button, as the device delivers it: nothing while the button is inactive or the UI input is locked;
	// else the input delegates get PRESS then TAP (even when disabled, as in EZ GUI), and an enabled, shown button then
	// calls its value-changed delegates and methodToInvoke on scriptWithMethodToInvoke.
	public void Press()
	{
		if (gameObject == null || !gameObject.activeInHierarchy || UIManager.IsInputBlocked()) return;
		Vector3 pos = transform.position;
		if (renderCamera != null) pos = renderCamera.WorldToScreenPoint(pos);
		CallInputDelegate(POINTER_INFO.INPUT_EVENT.PRESS, pos);
		CallInputDelegate(POINTER_INFO.INPUT_EVENT.TAP, pos);
		if (!m_controlIsEnabled || IsHidden()) return;
		CallChangeDelegate();
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, null, SendMessageOptions.DontRequireReceiver);
	}

	// A swipe across the button, as the device delivers it (host input, like Press): the input delegates get PRESS at the
	// button, DRAG dx screen pixels along x (negative: to the left), then RELEASE there.
	public void Swipe(string dx)
	{
		if (gameObject == null || !gameObject.activeInHierarchy || UIManager.IsInputBlocked()) return;
		Vector3 pos = transform.position;
		if (renderCamera != null) pos = renderCamera.WorldToScreenPoint(pos);
		Vector3 end = pos + new Vector3(float.Parse(dx, System.Globalization.CultureInfo.InvariantCulture), 0f, 0f);
		CallInputDelegate(POINTER_INFO.INPUT_EVENT.PRESS, pos);
		CallInputDelegate(POINTER_INFO.INPUT_EVENT.DRAG, end);
		CallInputDelegate(POINTER_INFO.INPUT_EVENT.RELEASE, end);
	}
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	int m_toggleState;

	public void SetToggleState(int s) { m_toggleState = s; PlayAnim(s); }
}

public class UIScrollKnob : UIButton
{
	Vector2 m_colliderSizeFactor = Vector2.one;

	public void SetColliderSizeFactor(Vector2 factor) { m_colliderSizeFactor = factor; }
}

public class UISlider : AutoSpriteControlBase
{
	public Vector2 knobSize;

	float m_value;
	UIScrollKnob m_knob;

	// 0..1; a change calls the value-changed delegates.
	public float Value
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value) return;
			m_value = v;
			CallChangeDelegate();
		}
	}

	public UIScrollKnob GetKnob()
	{
		if (m_knob == null)
		{
			GameObject go = new GameObject(name + " - Knob");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			m_knob = go.AddComponent<UIScrollKnob>();
		}
		return m_knob;
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	float m_value;

	public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}

public class UITextField : AutoSpriteControlBase
{
	// A change of the text calls the value-changed delegates.
	public override string Text
	{
		get { return base.Text; }
		set
		{
			string old = base.Text;
			base.Text = value;
			if (base.Text != old) CallChangeDelegate();
		}
	}
}
