// 이벤트 지급
public class FishingReqEventReward : BProtocolBase
{
	/// <summary>
	/// Request ID 83; its paired response class FishingResEventReward uses 84, and every request
	/// and response pair in this file follows the same pattern of response ID equal to request ID
	/// plus one.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 83; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResEventReward res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptString __strEventID;
	BCryptInt __iCashPrice;
	BCryptBool __bDoNotSessionClear;

	/// <summary>
	/// Every wrapper is created here, so the property accessors never see a null field; a new field
	/// needs matching lines here, in Set, in SetCrypt and in both Write and Read pairs.
	/// </summary>
	public FishingReqEventReward() {

		__strEventID = new BCryptString();
		__iCashPrice = new BCryptInt();
		__bDoNotSessionClear = new BCryptBool();

	}

	/// <summary>
	/// Returns the static ID, so code holding only a BProtocolBase reference gets the same number
	/// as code reading PACKET_ID directly.
	/// </summary>
	public override ushort PacketID() {
		return PACKET_ID;
	}

	/// <summary>
	/// Builds a fresh, empty response on each access, so two reads of NewRes give two separate
	/// objects.
	/// </summary>
	public FishingResEventReward NewRes {
		get {
			return new FishingResEventReward();
		}
	}

	/// <summary>
	/// The value lives only inside the wrapper; the property just forwards to its val in both
	/// directions.
	/// </summary>
	public string m_strEventID {
		set { __strEventID.val = value; }
		get { return __strEventID.val; }
	}

	public int m_iCashPrice {
		set { __iCashPrice.val = value; }
		get { return __iCashPrice.val; }
	}

	public bool m_bDoNotSessionClear {
		set { __bDoNotSessionClear.val = value; }
		get { return __bDoNotSessionClear.val; }
	}

	/// <summary>
	/// Copies each field's value through the wrappers instead of replacing them, so this instance
	/// keeps its own wrapper objects.
	/// </summary>
	public void Set(FishingReqEventReward v) {

		__strEventID.val = v.m_strEventID;
		__iCashPrice.val = v.m_iCashPrice;
		__bDoNotSessionClear.val = v.m_bDoNotSessionClear;

		// A copy into an instance that has IsCrypt set ends with SetCrypt run again over the
		// values just assigned.
		if (IsCrypt)
			SetCrypt();
	}

	/// <summary>
	/// The base step runs first, then each field wrapper in declaration order.
	/// </summary>
	public override void SetCrypt() {

		base.SetCrypt();

		__strEventID.SetCrypt();
		__iCashPrice.SetCrypt();
		__bDoNotSessionClear.SetCrypt();

	}

	/// <summary>
	/// Each field goes out with a numeric tag (1, 2, 3), and the first failed write returns false
	/// at once, so later fields are not written.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s) {

		if (!s.Write(__strEventID, 1))
			return false;
		if (!s.Write(__iCashPrice, 2))
			return false;
		if (!s.Write(__bDoNotSessionClear, 3))
			return false;

		return true;
	}

	/// <summary>
	/// Tags must match the ones in Write; a read that fails stops here and leaves the remaining
	/// fields at their earlier values.
	/// </summary>
	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__strEventID, 1))
			return false;
		if (!s.Read(__iCashPrice, 2))
			return false;
		if (!s.Read(__bDoNotSessionClear, 3))
			return false;

		return true;
	}

	/// <summary>
	/// JSON keys m1, m2 and m3 use the same numbers as the binary tags, so both formats stay in
	/// step when a field is added.
	/// </summary>
	public override void Write(JSONObject json) {

		json.SetField("m1", m_strEventID);
		json.SetField("m2", m_iCashPrice);
		json.SetField("m3", m_bDoNotSessionClear);
	}

	public override void Read(JSONObject json) {

		m_strEventID = json["m1"].str;
		// The JSON number is cast to int, which drops any fraction: 1500.0 becomes 1500 and 2.9
		// becomes 2.
		m_iCashPrice = (int)json["m2"].n;
		m_bDoNotSessionClear = json["m3"].b;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Response ID 84 answers request 83.
/// </summary>
public class FishingResEventReward : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 84; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;
	/// <summary>
	/// Zero means success and failures are negative; these codes belong to this packet only and are
	/// not shared across responses.
	/// </summary>
	public const int ReturnCode_Fail_DB = -1;
	public const int ReturnCode_Fail_NotEnoughCash = -2;
	public const int ReturnCode_Fail_NotExists = -3;
	public const int ReturnCode_Fail_AlreadyExists = -4;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;
	BCryptInt __iAddExp;
	BCryptInt __iAddCash;
	BCryptInt __iAddGold;
	BCryptInt __iAddGachaTicket;
	BCryptInt __iAddGachaGoldTicket;
	BCryptInt __iAddGachaCashTicket;
	/// <summary>
	/// The two item fields are FishingItem objects, not wrappers, and are handled through their own
	/// Set, SetCrypt, Read and Write calls.
	/// </summary>
	FishingItem __NewItem;
	FishingItem __UpdateItem;
	BCryptBool __bNewMail;
	BCryptBool __bChangeUser;

	public FishingResEventReward() {

		__iReturnCode = new BCryptInt();
		__iAddExp = new BCryptInt();
		__iAddCash = new BCryptInt();
		__iAddGold = new BCryptInt();
		__iAddGachaTicket = new BCryptInt();
		__iAddGachaGoldTicket = new BCryptInt();
		__iAddGachaCashTicket = new BCryptInt();
		__NewItem = new FishingItem();
		__UpdateItem = new FishingItem();
		__bNewMail = new BCryptBool();
		__bChangeUser = new BCryptBool();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	/// <summary>
	/// Exposes the decoded code through the base class, so generic handling can check success
	/// without knowing this response type.
	/// </summary>
	public override int ReturnCode() {
		return m_iReturnCode;
	}

	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public int m_iAddExp {
		set { __iAddExp.val = value; }
		get { return __iAddExp.val; }
	}

	public int m_iAddCash {
		set { __iAddCash.val = value; }
		get { return __iAddCash.val; }
	}

	public int m_iAddGold {
		set { __iAddGold.val = value; }
		get { return __iAddGold.val; }
	}

	public int m_iAddGachaTicket {
		set { __iAddGachaTicket.val = value; }
		get { return __iAddGachaTicket.val; }
	}

	public int m_iAddGachaGoldTicket {
		set { __iAddGachaGoldTicket.val = value; }
		get { return __iAddGachaGoldTicket.val; }
	}

	public int m_iAddGachaCashTicket {
		set { __iAddGachaCashTicket.val = value; }
		get { return __iAddGachaCashTicket.val; }
	}

	/// <summary>
	/// There is no setter; callers change the item through m_NewItem_Set, so the object this
	/// response holds is never swapped for another.
	/// </summary>
	public FishingItem m_NewItem {
		get { return __NewItem; }
	}

	public FishingItem m_UpdateItem {
		get { return __UpdateItem; }
	}

	public bool m_bNewMail {
		set { __bNewMail.val = value; }
		get { return __bNewMail.val; }
	}

	public bool m_bChangeUser {
		set { __bChangeUser.val = value; }
		get { return __bChangeUser.val; }
	}

	/// <summary>
	/// Scalars are copied through their wrappers, while both items are copied by FishingItem.Set
	/// into the objects this response already owns.
	/// </summary>
	public void Set(FishingResEventReward v) {

		__iReturnCode.val = v.m_iReturnCode;
		__iAddExp.val = v.m_iAddExp;
		__iAddCash.val = v.m_iAddCash;
		__iAddGold.val = v.m_iAddGold;
		__iAddGachaTicket.val = v.m_iAddGachaTicket;
		__iAddGachaGoldTicket.val = v.m_iAddGachaGoldTicket;
		__iAddGachaCashTicket.val = v.m_iAddGachaCashTicket;
		__NewItem.Set(v.m_NewItem);
		__UpdateItem.Set(v.m_UpdateItem);
		__bNewMail.val = v.m_bNewMail;
		__bChangeUser.val = v.m_bChangeUser;

		if (IsCrypt)
			SetCrypt();
	}

	/// <summary>
	/// Copies into the existing item instead of storing v, so later changes to v do not reach this
	/// response.
	/// </summary>
	public void m_NewItem_Set(FishingItem v) {
		__NewItem.Set(v);
	}

	public void m_UpdateItem_Set(FishingItem v) {
		__UpdateItem.Set(v);
	}

	/// <summary>
	/// Calls SetCrypt on the nested items too, so they follow the same crypt step as the scalar
	/// fields.
	/// </summary>
	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__iAddExp.SetCrypt();
		__iAddCash.SetCrypt();
		__iAddGold.SetCrypt();
		__iAddGachaTicket.SetCrypt();
		__iAddGachaGoldTicket.SetCrypt();
		__iAddGachaCashTicket.SetCrypt();
		__NewItem.SetCrypt();
		__UpdateItem.SetCrypt();
		__bNewMail.SetCrypt();
		__bChangeUser.SetCrypt();
	}

	public override bool Write(BProtocolStreamWrite s) {

		if (!s.Write(__iReturnCode, 1))
			return false;
		if (!s.Write(__iAddExp, 2))
			return false;
		if (!s.Write(__iAddCash, 3))
			return false;
		if (!s.Write(__iAddGold, 4))
			return false;
		if (!s.Write(__iAddGachaTicket, 5))
			return false;
		if (!s.Write(__iAddGachaGoldTicket, 6))
			return false;
		if (!s.Write(__iAddGachaCashTicket, 7))
			return false;
		// Nested items are written as whole objects under tags 8 and 9, between the scalar tags 1
		// to 7 and the flags 10 and 11.
		if (!s.WriteClass(m_NewItem, 8))
			return false;
		if (!s.WriteClass(m_UpdateItem, 9))
			return false;
		if (!s.Write(__bNewMail, 10))
			return false;
		if (!s.Write(__bChangeUser, 11))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;
		if (!s.Read(__iAddExp, 2))
			return false;
		if (!s.Read(__iAddCash, 3))
			return false;
		if (!s.Read(__iAddGold, 4))
			return false;
		if (!s.Read(__iAddGachaTicket, 5))
			return false;
		if (!s.Read(__iAddGachaGoldTicket, 6))
			return false;
		if (!s.Read(__iAddGachaCashTicket, 7))
			return false;
		// ReadClass fills the item this response already holds instead of making a new one.
		if (!s.ReadClass(m_NewItem, 8))
			return false;
		if (!s.ReadClass(m_UpdateItem, 9))
			return false;
		if (!s.Read(__bNewMail, 10))
			return false;
		if (!s.Read(__bChangeUser, 11))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
		json.SetField("m2", m_iAddExp);
		json.SetField("m3", m_iAddCash);
		json.SetField("m4", m_iAddGold);
		json.SetField("m5", m_iAddGachaTicket);
		json.SetField("m6", m_iAddGachaGoldTicket);
		json.SetField("m7", m_iAddGachaCashTicket);
		{
			// Each nested item gets its own new JSON object, so m8 and m9 never share content.
			JSONObject jo = JSONObject.obj;
			m_NewItem.Write(jo);
			json.SetField("m8", jo);
		}
		{
			JSONObject jo = JSONObject.obj;
			m_UpdateItem.Write(jo);
			json.SetField("m9", jo);
		}
		json.SetField("m10", m_bNewMail);
		json.SetField("m11", m_bChangeUser);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
		m_iAddExp = (int)json["m2"].n;
		m_iAddCash = (int)json["m3"].n;
		m_iAddGold = (int)json["m4"].n;
		m_iAddGachaTicket = (int)json["m5"].n;
		m_iAddGachaGoldTicket = (int)json["m6"].n;
		m_iAddGachaCashTicket = (int)json["m7"].n;
		// The nested JSON under m8 and m9 is handed to each item's own Read.
		m_NewItem.Read(json["m8"]);
		m_UpdateItem.Read(json["m9"]);
		m_bNewMail = json["m10"].b;
		m_bChangeUser = json["m11"].b;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


// GTP.thp로 게임 진행하면 Device Info 세팅했던 값 날림. 진행상황 Overwrite하고 GTP.thp로 세팅.

public class FishingReqGTP : BProtocolBase
{
	/// <summary>
	/// Request ID 86, answered by FishingResGTP with 87.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 86; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResGTP res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt64 __nCandidateHubUID;
	BCryptBool __bOverwrite;
	BCryptBool __bUseOld;

	/// <summary>
	/// Creates the three wrappers that the properties and the serializers below all rely on.
	/// </summary>
	public FishingReqGTP() {

		__nCandidateHubUID = new BCryptInt64();
		__bOverwrite = new BCryptBool();
		__bUseOld = new BCryptBool();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public FishingResGTP NewRes {
		get {
			return new FishingResGTP();
		}
	}

	/// <summary>
	/// A 64-bit value, so it uses the Int64 wrapper and the long cast in JSON Read.
	/// </summary>
	public long m_nCandidateHubUID {
		set { __nCandidateHubUID.val = value; }
		get { return __nCandidateHubUID.val; }
	}

	public bool m_bOverwrite {
		set { __bOverwrite.val = value; }
		get { return __bOverwrite.val; }
	}

	public bool m_bUseOld {
		set { __bUseOld.val = value; }
		get { return __bUseOld.val; }
	}

	public void Set(FishingReqGTP v) {

		__nCandidateHubUID.val = v.m_nCandidateHubUID;
		__bOverwrite.val = v.m_bOverwrite;
		__bUseOld.val = v.m_bUseOld;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__nCandidateHubUID.SetCrypt();
		__bOverwrite.SetCrypt();
		__bUseOld.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		// Tag order is ID first and then the two flags; Read below must keep the same numbers.
		if (!s.Write(__nCandidateHubUID, 1))
			return false;
		if (!s.Write(__bOverwrite, 2))
			return false;
		if (!s.Write(__bUseOld, 3))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__nCandidateHubUID, 1))
			return false;
		if (!s.Read(__bOverwrite, 2))
			return false;
		if (!s.Read(__bUseOld, 3))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_nCandidateHubUID);
		json.SetField("m2", m_bOverwrite);
		json.SetField("m3", m_bUseOld);
	}

	public override void Read(JSONObject json) {

		// The JSON number is cast to long, dropping any fraction, just as the int fields do.
		m_nCandidateHubUID = (long)json["m1"].n;
		m_bOverwrite = json["m2"].b;
		m_bUseOld = json["m3"].b;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Response ID 87 answers request 86.
/// </summary>
public class FishingResGTP : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 87; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_DB = -1;
	/// <summary>
	/// Here AlreadyExists is -2, while FishingResEventReward uses -4 for the same name, so each
	/// response's codes must be checked against its own constants.
	/// </summary>
	public const int ReturnCode_Fail_AlreadyExists = -2;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;

	public FishingResGTP() {

		__iReturnCode = new BCryptInt();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public override int ReturnCode() {
		return m_iReturnCode;
	}

	/// <summary>
	/// The only field of this response; it is what ReturnCode reports.
	/// </summary>
	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public void Set(FishingResGTP v) {

		__iReturnCode.val = v.m_iReturnCode;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		if (!s.Write(__iReturnCode, 1))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


// 게임 리셋

public class FishingReqGameReset : BProtocolBase
{
	/// <summary>
	/// Request ID 88; the request carries no fields and its response is FishingResGameReset with
	/// 89.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 88; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResGameReset res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	public FishingReqGameReset() {
	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public FishingResGameReset NewRes {
		get {
			return new FishingResGameReset();
		}
	}

	/// <summary>
	/// There are no fields, so v is not read; only the crypt step is applied again when IsCrypt is
	/// set.
	/// </summary>
	public void Set(FishingReqGameReset v) {
		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

	}

	/// <summary>
	/// Writes nothing and reports success, so the packet body is empty.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s) {


		return true;
	}

	public override bool Read(BProtocolStreamRead s) {


		return true;
	}

	/// <summary>
	/// No fields, so nothing goes into the JSON object.
	/// </summary>
	public override void Write(JSONObject json) {
	}

	public override void Read(JSONObject json) {
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


public class FishingResGameReset : BProtocolBase
{
	/// <summary>
	/// Response ID 89 answers request 88.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 89; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;
	/// <summary>
	/// The only failure code this response defines.
	/// </summary>
	public const int ReturnCode_Fail_DB = -1;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;

	public FishingResGameReset() {

		__iReturnCode = new BCryptInt();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public override int ReturnCode() {
		return m_iReturnCode;
	}

	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public void Set(FishingResGameReset v) {

		__iReturnCode.val = v.m_iReturnCode;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		if (!s.Write(__iReturnCode, 1))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


// 버전 체크

public class FishingReqCheck : BProtocolBase
{
	/// <summary>
	/// Request ID 90, with no fields, answered by FishingResCheck with 91.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 90; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResCheck res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	public FishingReqCheck() {
	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public FishingResCheck NewRes {
		get {
			return new FishingResCheck();
		}
	}

	/// <summary>
	/// As in the other empty requests, only the crypt step runs.
	/// </summary>
	public void Set(FishingReqCheck v) {
		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

	}

	/// <summary>
	/// Empty body; always returns true.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s) {


		return true;
	}

	public override bool Read(BProtocolStreamRead s) {


		return true;
	}

	public override void Write(JSONObject json) {
	}

	public override void Read(JSONObject json) {
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Response ID 91; Success is the only code this class defines.
/// </summary>
public class FishingResCheck : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 91; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;

	public FishingResCheck() {

		__iReturnCode = new BCryptInt();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public override int ReturnCode() {
		return m_iReturnCode;
	}

	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public void Set(FishingResCheck v) {

		__iReturnCode.val = v.m_iReturnCode;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();

	}

	/// <summary>
	/// The return code is the whole binary body, under tag 1.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s) {

		if (!s.Write(__iReturnCode, 1))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


// 초대에 의한 보상 지급

public class FishingReqInvitation : BProtocolBase
{
	/// <summary>
	/// Request ID 92, answered by FishingResInvitation with 93.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 92; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResInvitation res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt64 __nSocialUserUID;
	BCryptString __strAction;
	BCryptString __strService;

	/// <summary>
	/// Creates the ID wrapper and the two string wrappers used by the accessors.
	/// </summary>
	public FishingReqInvitation() {

		__nSocialUserUID = new BCryptInt64();
		__strAction = new BCryptString();
		__strService = new BCryptString();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public FishingResInvitation NewRes {
		get {
			return new FishingResInvitation();
		}
	}

	public long m_nSocialUserUID {
		set { __nSocialUserUID.val = value; }
		get { return __nSocialUserUID.val; }
	}

	public string m_strAction {
		set { __strAction.val = value; }
		get { return __strAction.val; }
	}

	public string m_strService {
		set { __strService.val = value; }
		get { return __strService.val; }
	}

	public void Set(FishingReqInvitation v) {

		__nSocialUserUID.val = v.m_nSocialUserUID;
		__strAction.val = v.m_strAction;
		__strService.val = v.m_strService;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__nSocialUserUID.SetCrypt();
		__strAction.SetCrypt();
		__strService.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		// Tags 1 to 3 follow declaration order: ID, then the two strings.
		if (!s.Write(__nSocialUserUID, 1))
			return false;
		if (!s.Write(__strAction, 2))
			return false;
		if (!s.Write(__strService, 3))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__nSocialUserUID, 1))
			return false;
		if (!s.Read(__strAction, 2))
			return false;
		if (!s.Read(__strService, 3))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_nSocialUserUID);
		json.SetField("m2", m_strAction);
		json.SetField("m3", m_strService);
	}

	public override void Read(JSONObject json) {

		// The ID is cast from the JSON number to long; the two strings are read from .str.
		m_nSocialUserUID = (long)json["m1"].n;
		m_strAction = json["m2"].str;
		m_strService = json["m3"].str;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Response ID 93 answers request 92.
/// </summary>
public class FishingResInvitation : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 93; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;
	/// <summary>
	/// A flag sent back beside the return code under tag 2 and key m2.
	/// </summary>
	BCryptBool __bNewMail;

	public FishingResInvitation() {

		__iReturnCode = new BCryptInt();
		__bNewMail = new BCryptBool();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public override int ReturnCode() {
		return m_iReturnCode;
	}

	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public bool m_bNewMail {
		set { __bNewMail.val = value; }
		get { return __bNewMail.val; }
	}

	public void Set(FishingResInvitation v) {

		__iReturnCode.val = v.m_iReturnCode;
		__bNewMail.val = v.m_bNewMail;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__bNewMail.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		// Return code first under tag 1, then the flag under tag 2; Read uses the same order.
		if (!s.Write(__iReturnCode, 1))
			return false;
		if (!s.Write(__bNewMail, 2))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;
		if (!s.Read(__bNewMail, 2))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
		json.SetField("m2", m_bNewMail);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
		m_bNewMail = json["m2"].b;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


// 스태미나(에너지) 보내기

public class FishingReqSendEnergy : BProtocolBase
{
	/// <summary>
	/// Request ID 94, answered by FishingResSendEnergy with 95.
	/// </summary>
	public static ushort PACKET_ID {
		get { return 94; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResSendEnergy res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptString __strFriendHubUIDS;

	/// <summary>
	/// The single string wrapper is created here, so the property never sees null.
	/// </summary>
	public FishingReqSendEnergy() {

		__strFriendHubUIDS = new BCryptString();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	public FishingResSendEnergy NewRes {
		get {
			return new FishingResSendEnergy();
		}
	}

	public string m_strFriendHubUIDS {
		set { __strFriendHubUIDS.val = value; }
		get { return __strFriendHubUIDS.val; }
	}

	public void Set(FishingReqSendEnergy v) {

		__strFriendHubUIDS.val = v.m_strFriendHubUIDS;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__strFriendHubUIDS.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		// This single field is tagged 2, and Read below also uses 2; the two must stay equal or
		// the field is not matched on read.
		if (!s.Write(__strFriendHubUIDS, 2))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__strFriendHubUIDS, 2))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		// The JSON key is m2, matching the binary tag 2 used for this field.
		json.SetField("m2", m_strFriendHubUIDS);
	}

	public override void Read(JSONObject json) {

		m_strFriendHubUIDS = json["m2"].str;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Response ID 95 answers request 94.
/// </summary>
public class FishingResSendEnergy : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 95; }
	}

	// ReturnCode
	public const int ReturnCode_Success = 0;

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	BCryptInt __iReturnCode;

	public FishingResSendEnergy() {

		__iReturnCode = new BCryptInt();

	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	/// <summary>
	/// Reports the decoded code to generic handling through the base class.
	/// </summary>
	public override int ReturnCode() {
		return m_iReturnCode;
	}

	public int m_iReturnCode {
		set { __iReturnCode.val = value; }
		get { return __iReturnCode.val; }
	}

	public void Set(FishingResSendEnergy v) {

		__iReturnCode.val = v.m_iReturnCode;

		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

		__iReturnCode.SetCrypt();

	}

	public override bool Write(BProtocolStreamWrite s) {

		// The return code is the whole binary body, under tag 1.
		if (!s.Write(__iReturnCode, 1))
			return false;

		return true;
	}

	public override bool Read(BProtocolStreamRead s) {

		if (!s.Read(__iReturnCode, 1))
			return false;

		return true;
	}

	public override void Write(JSONObject json) {

		json.SetField("m1", m_iReturnCode);
	}

	public override void Read(JSONObject json) {

		m_iReturnCode = (int)json["m1"].n;
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};


/// <summary>
/// Request ID 98, with no fields; NewRes pairs it with FishingResSyncDevice.
/// </summary>
public class FishingReqSyncDevice : BProtocolBase
{
	public static ushort PACKET_ID {
		get { return 98; }
	}

	// 서버에서 처리한 다음 응답해줄 수 있는 함수형 변수
	public delegate void ResFunc(FishingResSyncDevice res);

	// 캐시 변수

	#region BEGIN **DO NOT WRITE BELOW THIS LINE**

	public FishingReqSyncDevice() {
	}

	public override ushort PacketID() {
		return PACKET_ID;
	}

	/// <summary>
	/// Returns a new response object on each access.
	/// </summary>
	public FishingResSyncDevice NewRes {
		get {
			return new FishingResSyncDevice();
		}
	}

	/// <summary>
	/// No fields to copy; only the crypt step runs when IsCrypt is set.
	/// </summary>
	public void Set(FishingReqSyncDevice v) {
		if (IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt() {

		base.SetCrypt();

	}

	/// <summary>
	/// Empty body; always reports success.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s) {


		return true;
	}

	public override bool Read(BProtocolStreamRead s) {


		return true;
	}

	public override void Write(JSONObject json) {
	}

	/// <summary>
	/// Nothing to read, so the JSON object is ignored.
	/// </summary>
	public override void Read(JSONObject json) {
	}

	#endregion END **DO NOT WRITE ABOVE THIS LINE**

};
