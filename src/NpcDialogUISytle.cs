/*
 * Plain data holder for an NPC dialog's style, filled entirely by its constructor with the dialog,
 * input, alignment and NPC kinds plus a background alpha.
 */
using UnityEngine;

public class NpcDialogUISytle 
{	
	public float m_fBgAlpha;
	public DialogType eType;
	public DialogInputType eInputType;
	public DescAlignment eDescAlign;
	public NpcType eNpcType;
		
	public NpcDialogUISytle(DialogType type, DialogInputType inputType, DescAlignment align, NpcType npcType, float fBgAlpha)
	{
		eType = type;
		eInputType = inputType;
		eDescAlign = align;
		eNpcType = npcType;
		m_fBgAlpha = fBgAlpha;
	}
}
