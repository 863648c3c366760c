// 대화창 NPC. 0 부터는 NPC_Dialog 의 얼굴 배열(m_arrNpcFace1/2/3) 번호, None 은 얼굴 없음.
public enum NpcType
{
	None = -1,
	Rachel_Large,
	Rachel_Small,
	Steve,
	Camilla,
	Victor,
	Alexa,
	Dominique,
}
