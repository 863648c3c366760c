// Tests of the game's own core code: the packet stream (BProtocolStreamWrite / BProtocolStreamRead) and the packets'
// values kept scrambled in memory (SetCrypt).
using System;
using Xunit;

public class CoreTests
{
	static FishingResLogin MakeLogin()
	{
		FishingResLogin pk = new FishingResLogin();
		pk.m_iReturnCode = BProtocolBase.RETURN_SUCCESS;
		pk.m_iCash = 1234567890;					// above 30 bits: written as 0 + int32
		pk.m_strMainAquaID = "aqua_001";
		pk.m_iGold = -250;							// negative
		pk.m_iExp = 63;								// one-byte BVarInt
		pk.m_nUserUID = 9007199254740991L;			// 2^53 - 1 (exact in JSON numbers too)
		pk.m_bDailyBonus = true;
		pk.m_iGachaTicket = 0;
		pk.m_iGachaGoldTicket = 16383;
		pk.m_iGachaCashTicket = 4194303;
		pk.m_bNeedSyncDevice = false;

		for (int a = 0; a < 2; a++)
		{
			FishingAquarium aqua = new FishingAquarium();
			aqua.m_strAquariumID = "aqua_00" + (a + 1);
			aqua.m_nAquariumUpgrade = a * 3;
			for (int f = 0; f < 2 + a; f++)
			{
				FishingAquaFish fish = new FishingAquaFish();
				fish.m_strFishID = "fish_" + a + "_" + f;
				fish.m_fFishLength = 0.5f + f * 1.25f;
				fish.m_strDate = "2014.12.01 01:30:1" + f;
				fish.m_strAquariumID = aqua.m_strAquariumID;
				fish.m_nAquaFishUID = 100000L * a + f;
				fish.m_strMapID = "map_0" + f;
				fish.m_bStampBoss = f == 1;
				aqua.m_listAquaFish.Add(fish);
			}
			pk.m_listAquarium.Add(aqua);
		}

		FishingItem item = new FishingItem();
		item.m_strItemID = "rod_001";
		item.m_iCount = 1;
		item.m_strAttr = new string('x', 80) + " 한글 属性";	// long (2-byte length) and not ASCII
		item.m_nItemUID = 77;
		item.m_iUpgrade = 5;
		pk.m_listItem.Add(item);
		pk.m_listItem.Add(new FishingItem());		// all defaults

		return pk;
	}

	static void AssertLoginEqual(FishingResLogin e, FishingResLogin a)
	{
		Assert.Equal(e.m_iReturnCode, a.m_iReturnCode);
		Assert.Equal(e.m_iCash, a.m_iCash);
		Assert.Equal(e.m_strMainAquaID, a.m_strMainAquaID);
		Assert.Equal(e.m_iGold, a.m_iGold);
		Assert.Equal(e.m_iExp, a.m_iExp);
		Assert.Equal(e.m_nUserUID, a.m_nUserUID);
		Assert.Equal(e.m_bDailyBonus, a.m_bDailyBonus);
		Assert.Equal(e.m_iGachaTicket, a.m_iGachaTicket);
		Assert.Equal(e.m_iGachaGoldTicket, a.m_iGachaGoldTicket);
		Assert.Equal(e.m_iGachaCashTicket, a.m_iGachaCashTicket);
		Assert.Equal(e.m_bNeedSyncDevice, a.m_bNeedSyncDevice);

		Assert.Equal(e.m_listAquarium.Count, a.m_listAquarium.Count);
		for (int i = 0; i < e.m_listAquarium.Count; i++)
		{
			FishingAquarium ea = e.m_listAquarium.At(i), aa = a.m_listAquarium.At(i);
			Assert.Equal(ea.m_strAquariumID, aa.m_strAquariumID);
			Assert.Equal(ea.m_nAquariumUpgrade, aa.m_nAquariumUpgrade);
			Assert.Equal(ea.m_listAquaFish.Count, aa.m_listAquaFish.Count);
			for (int f = 0; f < ea.m_listAquaFish.Count; f++)
			{
				FishingAquaFish ef = ea.m_listAquaFish.At(f), af = aa.m_listAquaFish.At(f);
				Assert.Equal(ef.m_strFishID, af.m_strFishID);
				Assert.Equal(ef.m_fFishLength, af.m_fFishLength);
				Assert.Equal(ef.m_strDate, af.m_strDate);
				Assert.Equal(ef.m_strAquariumID, af.m_strAquariumID);
				Assert.Equal(ef.m_nAquaFishUID, af.m_nAquaFishUID);
				Assert.Equal(ef.m_strMapID, af.m_strMapID);
				Assert.Equal(ef.m_bStampBoss, af.m_bStampBoss);
			}
		}

		Assert.Equal(e.m_listItem.Count, a.m_listItem.Count);
		for (int i = 0; i < e.m_listItem.Count; i++)
		{
			FishingItem ei = e.m_listItem.At(i), ai = a.m_listItem.At(i);
			Assert.Equal(ei.m_strItemID, ai.m_strItemID);
			Assert.Equal(ei.m_iCount, ai.m_iCount);
			Assert.Equal(ei.m_strAttr, ai.m_strAttr);
			Assert.Equal(ei.m_nItemUID, ai.m_nItemUID);
			Assert.Equal(ei.m_iUpgrade, ai.m_iUpgrade);
		}
	}

	static FishingReqBuyCashItem MakeBuy()
	{
		FishingReqBuyCashItem pk = new FishingReqBuyCashItem();
		pk.m_strItemID = "lure_003";
		pk.m_iCashPrice = 30;
		pk.m_iGoldPrice = 0;
		pk.m_strBaseUpgradeItemID = "";
		pk.m_strAction = BProtocolBase.ACTION_BUY_ITEM;
		pk.m_nItemUID = -1;
		pk.m_strItemAttr = "a=1;b=2";
		pk.m_iItemCount = 10;
		pk.m_iItemUpgrade = 2;
		pk.m_strAquaID = "aqua_002";
		pk.m_iAquaSize = 25;
		pk.m_iAquaUpgrade = 1;
		pk.m_iAddEnergy = 5;
		pk.m_nAquaTouchUserUID = 4294967296L;
		pk.m_nUseItemUID = 123456789012L;
		pk.m_iOriginalGoldPrice = 1000;
		pk.m_iOriginalCashPrice = 40;
		return pk;
	}

	// The binary stream: what BProtocolStreamWrite writes, BProtocolStreamRead reads back (as UserInfo.Load does).
	static T BinaryRoundTrip<T>(T pk) where T : BProtocolBase, new()
	{
		BProtocolStreamWrite w = new BProtocolStreamWrite(64 * 1024);
		Assert.True(pk.Write(w));
		byte[] buf = w.Buffer;

		BProtocolStreamRead r = new BProtocolStreamRead();
		r.Init(buf, buf.Length);
		r.m_pkname = typeof(T).ToString();
		T back = new T();
		Assert.True(back.Read(r), r.m_error);
		Assert.Equal(string.Empty, r.m_error);
		return back;
	}

	[Fact]
	public void ResLogin_BinaryStream_ReadsBackEqual()
	{
		FishingResLogin pk = MakeLogin();
		AssertLoginEqual(pk, BinaryRoundTrip(pk));
	}

	[Fact]
	public void CryptedPacket_ReadsBackEqual()
	{
		FishingResLogin pk = MakeLogin();
		pk.SetCrypt();
		Assert.True(pk.IsCrypt);
		AssertLoginEqual(MakeLogin(), pk);
		AssertLoginEqual(MakeLogin(), BinaryRoundTrip(pk));
	}

	[Fact]
	public void StreamRead_WrongField_Fails()
	{
		BProtocolStreamWrite w = new BProtocolStreamWrite(1024);
		Assert.True(MakeBuy().Write(w));
		byte[] buf = w.Buffer;

		BProtocolStreamRead r = new BProtocolStreamRead();
		r.Init(buf, buf.Length);
		Assert.False(new FishingResLogin().Read(r));		// another packet's fields
		Assert.NotEqual(string.Empty, r.m_error);
	}
}
