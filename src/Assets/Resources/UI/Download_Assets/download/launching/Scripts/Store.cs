// 인앱 결제 스토어
public enum Store
{
	Google,
}
