/*
 * Bundles a set of play values behind properties that read and write the val of a BCrypt wrapper:
 * a float play time, casting and catch counts, a list of FishingKeyValue entries, integer counters
 * named m_iAchieve…, three bool item-set flags and one bool per named boss. The constructor
 * creates every wrapper, Set copies another instance field by field and then calls SetCrypt when
 * IsCrypt is set, and SetCrypt forwards to the base and to each wrapper. Write and Read move the
 * fields through a byte stream in ascending tag order, and the JSON pair mirrors them with keys
 * formed from "m" and the same tag number.
 */
using UnityEngine;

public class FishingPlayData : BProtocolBase
{
	/// <summary>
	/// Play time and the two counts that follow use stream tags 1, 2 and 4 and JSON keys m1, m2 and
	/// m4; no field in this class uses tag 3.
	/// </summary>
	private BCryptFloat __fTotalPlayTime;
	public float m_fTotalPlayTime
	{
		get{ return __fTotalPlayTime.val; }
		set{ __fTotalPlayTime.val = value; }
	}

	private BCryptInt __iCastingCount;
	public int m_iCastingCount
	{
		get{ return __iCastingCount.val; }
		set{ __iCastingCount.val = value; }
	}

	private BCryptInt __iCatchCount;
	public int m_iCatchCount
	{
		get{ return __iCatchCount.val; }
		set{ __iCatchCount.val = value; }
	}

	/// <summary>
	/// The list has only a getter, so callers work through the BCryptList itself. Set passes the
	/// source list to __listNewItem.Set instead of assigning a new list, so this instance keeps the
	/// same list object.
	/// </summary>
	private BCryptList<FishingKeyValue> __listNewItem;
	public BCryptList<FishingKeyValue> m_listNewItem
	{ 
		get{ return __listNewItem; }
	}

	/// <summary>
	/// Integer counters run from here to __iAchieveLandingLv4FishX5000; their suffixes are part of
	/// the names only, and no code in this class scales or converts the stored values.
	/// </summary>
	private BCryptInt __iAchieve9CycleX100;
	public int m_iAchieve9CycleX100
	{
		get{ return __iAchieve9CycleX100.val; }
		set{ __iAchieve9CycleX100.val = value; }
	}

	private BCryptInt __iAchieve15CycleX1000;
	public int m_iAchieve15CycleX1000
	{
		get{ return __iAchieve15CycleX1000.val; }
		set{ __iAchieve15CycleX1000.val = value; }
	}

	private BCryptInt __iAchieve10ThousandG;
	public int m_iAchieve10ThousandG
	{
		get{ return __iAchieve10ThousandG.val; }
		set{ __iAchieve10ThousandG.val = value; }
	}

	private BCryptInt __iAchieve100ThousandG;
	public int m_iAchieve100ThousandG
	{
		get{ return __iAchieve100ThousandG.val; }
		set{ __iAchieve100ThousandG.val = value; }
	}

	private BCryptInt __iAchieve500ThousandG;
	public int m_iAchieve500ThousandG
	{
		get{ return __iAchieve500ThousandG.val; }
		set{ __iAchieve500ThousandG.val = value; }
	}

	private BCryptInt __iAchieveMillionG;
	public int m_iAchieveMillionG
	{
		get{ return __iAchieveMillionG.val; }
		set{ __iAchieveMillionG.val = value; }
	}

	/// <summary>
	/// The three item-set flags are serialised under tags 15 to 17, and the JSON reader takes them
	/// back through the b field rather than n.
	/// </summary>
	private BCryptBool __bAchieveSetNamedItem;
	public bool m_bAchieveSetNamedItem
	{
		get{ return __bAchieveSetNamedItem.val; }
		set{ __bAchieveSetNamedItem.val = value; }
	}

	private BCryptBool __bAchieveSetSpecialItem;
	public bool m_bAchieveSetSpecialItem
	{
		get{ return __bAchieveSetSpecialItem.val; }
		set{ __bAchieveSetSpecialItem.val = value; }
	}

	private BCryptBool __bAchieveSetLegendItem;
	public bool m_bAchieveSetLegendItem
	{
		get{ return __bAchieveSetLegendItem.val; }
		set{ __bAchieveSetLegendItem.val = value; }
	}

	private BCryptInt __iAchieveActivePowerSkillX1000;
	public int m_iAchieveActivePowerSkillX1000
	{
		get{ return __iAchieveActivePowerSkillX1000.val; }
		set{ __iAchieveActivePowerSkillX1000.val = value; }
	}

	private BCryptInt __iAchieveActiveJerkX1000;
	public int m_iAchieveActiveJerkX1000
	{
		get{ return __iAchieveActiveJerkX1000.val; }
		set{ __iAchieveActiveJerkX1000.val = value; }
	}

	private BCryptInt __iAchievePutFishAquariumX1000;
	public int m_iAchievePutFishAquariumX1000
	{
		get{ return __iAchievePutFishAquariumX1000.val; }
		set{ __iAchievePutFishAquariumX1000.val = value; }
	}

	private BCryptInt __iAchieveLandingFishX10000;
	public int m_iAchieveLandingFishX10000
	{
		get{ return __iAchieveLandingFishX10000.val; }
		set{ __iAchieveLandingFishX10000.val = value; }
	}

	private BCryptInt __iAchieveLandingLv4FishX5000;
	public int m_iAchieveLandingLv4FishX5000
	{
		get{ return __iAchieveLandingLv4FishX5000.val; }
		set{ __iAchieveLandingLv4FishX5000.val = value; }
	}

	/// <summary>
	/// Twelve boss flags follow, from Waikiki to Negro, on the consecutive tags 45 through 56 in
	/// both the stream and JSON forms. Adding one means touching the constructor, Set, SetCrypt and
	/// all four serializers.
	/// </summary>
	private BCryptBool __bPutWaikikiBoss;
	public bool m_bPutWaikikiBoss
	{
		get{ return __bPutWaikikiBoss.val; }
		set{ __bPutWaikikiBoss.val = value; }
	}

	private BCryptBool __bPutHanaumaBoss;
	public bool m_bPutHanaumaBoss
	{
		get{ return __bPutHanaumaBoss.val; }
		set{ __bPutHanaumaBoss.val = value; }
	}

	private BCryptBool __bPutLahainaBoss;
	public bool m_bPutLahainaBoss
	{
		get{ return __bPutLahainaBoss.val; }
		set{ __bPutLahainaBoss.val = value; }
	}

	private BCryptBool __bPutLowerLakeBoss;
	public bool m_bPutLowerLakeBoss
	{
		get{ return __bPutLowerLakeBoss.val; }
		set{ __bPutLowerLakeBoss.val = value; }
	}

	private BCryptBool __bPutBigIslandBoss;
	public bool m_bPutBigIslandBoss
	{
		get{ return __bPutBigIslandBoss.val; }
		set{ __bPutBigIslandBoss.val = value; }
	}

	private BCryptBool __bPutCristalBayBoss;
	public bool m_bPutCristalBayBoss
	{
		get{ return __bPutCristalBayBoss.val; }
		set{ __bPutCristalBayBoss.val = value; }
	}

	private BCryptBool __bPutChallengerDeepBoss;
	public bool m_bPutChallengerDeepBoss
	{
		get{ return __bPutChallengerDeepBoss.val; }
		set{ __bPutChallengerDeepBoss.val = value; }
	}

	private BCryptBool __bPutPhillippineSeaBoss;
	public bool m_bPutPhillippineSeaBoss
	{
		get{ return __bPutPhillippineSeaBoss.val; }
		set{ __bPutPhillippineSeaBoss.val = value; }
	}

	private BCryptBool __bPutPacificOceanBoss;
	public bool m_bPutPacificOceanBoss
	{
		get{ return __bPutPacificOceanBoss.val; }
		set{ __bPutPacificOceanBoss.val = value; }
	}

	private BCryptBool __bPutAmazonDeltaBoss;
	public bool m_bPutAmazonDeltaBoss
	{
		get{ return __bPutAmazonDeltaBoss.val; }
		set{ __bPutAmazonDeltaBoss.val = value; }
	}

	private BCryptBool __bPutAmazonRiverBoss;
	public bool m_bPutAmazonRiverBoss
	{
		get{ return __bPutAmazonRiverBoss.val; }
		set{ __bPutAmazonRiverBoss.val = value; }
	}

	private BCryptBool __bPutNegroBoss;
	public bool m_bPutNegroBoss
	{
		get{ return __bPutNegroBoss.val; }
		set{ __bPutNegroBoss.val = value; }
	}




	/// <summary>
	/// Allocates every wrapper, the list included, so that properties, Set, SetCrypt and the
	/// serializers can use them straight away; a field added to the class needs its line here too.
	/// </summary>
	public FishingPlayData()
	{

		__fTotalPlayTime = new BCryptFloat();
		__iCastingCount = new BCryptInt();
		__iCatchCount = new BCryptInt();
		__listNewItem = new BCryptList<FishingKeyValue>();
		__iAchieve9CycleX100 = new BCryptInt();
		__iAchieve15CycleX1000 = new BCryptInt();
		__iAchieve10ThousandG = new BCryptInt();
		__iAchieve100ThousandG = new BCryptInt();
		__iAchieve500ThousandG = new BCryptInt();
		__iAchieveMillionG = new BCryptInt();
		__bAchieveSetNamedItem = new BCryptBool();
		__bAchieveSetSpecialItem = new BCryptBool();
		__bAchieveSetLegendItem = new BCryptBool();
		__iAchieveActivePowerSkillX1000 = new BCryptInt();
		__iAchieveActiveJerkX1000 = new BCryptInt();
		__iAchievePutFishAquariumX1000 = new BCryptInt();
		__iAchieveLandingFishX10000 = new BCryptInt();
		__iAchieveLandingLv4FishX5000 = new BCryptInt();
		__bPutWaikikiBoss = new BCryptBool();
		__bPutHanaumaBoss = new BCryptBool();
		__bPutLahainaBoss = new BCryptBool();
		__bPutLowerLakeBoss = new BCryptBool();
		__bPutBigIslandBoss = new BCryptBool();
		__bPutCristalBayBoss = new BCryptBool();
		__bPutChallengerDeepBoss = new BCryptBool();
		__bPutPhillippineSeaBoss = new BCryptBool();
		__bPutPacificOceanBoss = new BCryptBool();
		__bPutAmazonDeltaBoss = new BCryptBool();
		__bPutAmazonRiverBoss = new BCryptBool();
		__bPutNegroBoss = new BCryptBool();
	}

	/// <summary>
	/// Returns 0, the same value FishingRankData and FishingLandingRankData return.
	/// </summary>
	public override ushort PacketID ()
	{
		return  0;
	}

	/// <summary>
	/// v must not be null, because the first line already reads v.m_fTotalPlayTime through its
	/// getter.
	/// </summary>
	public void Set(FishingPlayData v)
	{
				__fTotalPlayTime.val =  		v.m_fTotalPlayTime;
				__iCastingCount.val =  		v.m_iCastingCount;
				__iCatchCount.val =  		v.m_iCatchCount;
				__listNewItem.Set(  		v.m_listNewItem);
				__iAchieve9CycleX100.val =  		v.m_iAchieve9CycleX100;
				__iAchieve15CycleX1000.val =  		v.m_iAchieve15CycleX1000;
				__iAchieve10ThousandG.val =  		v.m_iAchieve10ThousandG;
				__iAchieve100ThousandG.val =  		v.m_iAchieve100ThousandG;
				__iAchieve500ThousandG.val =  		v.m_iAchieve500ThousandG;
				__iAchieveMillionG.val =  		v.m_iAchieveMillionG;
				__bAchieveSetNamedItem.val =  		v.m_bAchieveSetNamedItem;
				__bAchieveSetSpecialItem.val =  		v.m_bAchieveSetSpecialItem;
				__bAchieveSetLegendItem.val =  		v.m_bAchieveSetLegendItem;
				__iAchieveActivePowerSkillX1000.val =  		v.m_iAchieveActivePowerSkillX1000;
				__iAchieveActiveJerkX1000.val =  		v.m_iAchieveActiveJerkX1000;
				__iAchievePutFishAquariumX1000.val =  		v.m_iAchievePutFishAquariumX1000;
				__iAchieveLandingFishX10000.val =  		v.m_iAchieveLandingFishX10000;
				__iAchieveLandingLv4FishX5000.val =  		v.m_iAchieveLandingLv4FishX5000;
				__bPutWaikikiBoss.val =  		v.m_bPutWaikikiBoss;
				__bPutHanaumaBoss.val =  		v.m_bPutHanaumaBoss;
				__bPutLahainaBoss.val =  		v.m_bPutLahainaBoss;
				__bPutLowerLakeBoss.val =  		v.m_bPutLowerLakeBoss;
				__bPutBigIslandBoss.val =  		v.m_bPutBigIslandBoss;
				__bPutCristalBayBoss.val =  		v.m_bPutCristalBayBoss;
				__bPutChallengerDeepBoss.val =  		v.m_bPutChallengerDeepBoss;
				__bPutPhillippineSeaBoss.val =  		v.m_bPutPhillippineSeaBoss;
				__bPutPacificOceanBoss.val =  		v.m_bPutPacificOceanBoss;
				__bPutAmazonDeltaBoss.val =  		v.m_bPutAmazonDeltaBoss;
				__bPutAmazonRiverBoss.val =  		v.m_bPutAmazonRiverBoss;
				__bPutNegroBoss.val =  		v.m_bPutNegroBoss;
	        // SetCrypt runs only after every value has been copied, so each wrapper's SetCrypt is
	        // called with the new value already in place; when IsCrypt is false, the wrappers are
	        // left as the assignments made them.
	        if (IsCrypt)
	        {
	            SetCrypt();
	        }
	}

   	/// <summary>
   	/// Calls the base first and then every wrapper, the list included, in declaration order; a
   	/// wrapper left out here would be skipped whenever Set or another caller invokes SetCrypt.
   	/// </summary>
   	public override void SetCrypt()
    {
        base.SetCrypt();
				__fTotalPlayTime.SetCrypt();
				__iCastingCount.SetCrypt();
				__iCatchCount.SetCrypt();
				__listNewItem.SetCrypt();
				__iAchieve9CycleX100.SetCrypt();
				__iAchieve15CycleX1000.SetCrypt();
				__iAchieve10ThousandG.SetCrypt();
				__iAchieve100ThousandG.SetCrypt();
				__iAchieve500ThousandG.SetCrypt();
				__iAchieveMillionG.SetCrypt();
				__bAchieveSetNamedItem.SetCrypt();
				__bAchieveSetSpecialItem.SetCrypt();
				__bAchieveSetLegendItem.SetCrypt();
				__iAchieveActivePowerSkillX1000.SetCrypt();
				__iAchieveActiveJerkX1000.SetCrypt();
				__iAchievePutFishAquariumX1000.SetCrypt();
				__iAchieveLandingFishX10000.SetCrypt();
				__iAchieveLandingLv4FishX5000.SetCrypt();
				__bPutWaikikiBoss.SetCrypt();
				__bPutHanaumaBoss.SetCrypt();
				__bPutLahainaBoss.SetCrypt();
				__bPutLowerLakeBoss.SetCrypt();
				__bPutBigIslandBoss.SetCrypt();
				__bPutCristalBayBoss.SetCrypt();
				__bPutChallengerDeepBoss.SetCrypt();
				__bPutPhillippineSeaBoss.SetCrypt();
				__bPutPacificOceanBoss.SetCrypt();
				__bPutAmazonDeltaBoss.SetCrypt();
				__bPutAmazonRiverBoss.SetCrypt();
				__bPutNegroBoss.SetCrypt();
    }


	/// <summary>
	/// Writes each field with its numeric tag and returns false at the first field the stream
	/// refuses, after the fields before it have already been written. Tags ascend but skip numbers
	/// such as 3, 6, 8, 9 and 18 to 21, and Read must use the same number for each field.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write( __fTotalPlayTime, 1 )) 
		{
			return false;
		}

		if (!s.Write( __iCastingCount, 2 )) 
		{
			return false;
		}

		if (!s.Write( __iCatchCount, 4 )) 
		{
			return false;
		}

		// The list goes through WriteArray under tag 5, passed by its property, which returns the
		// same BCryptList object as the field.
		if (!s.WriteArray( m_listNewItem, 5 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieve9CycleX100, 7 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieve15CycleX1000, 10 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieve10ThousandG, 11 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieve100ThousandG, 12 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieve500ThousandG, 13 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieveMillionG, 14 )) 
		{
			return false;
		}

		if (!s.Write( __bAchieveSetNamedItem, 15 )) 
		{
			return false;
		}

		if (!s.Write( __bAchieveSetSpecialItem, 16 )) 
		{
			return false;
		}

		if (!s.Write( __bAchieveSetLegendItem, 17 )) 
		{
			return false;
		}

		// From here the tags rise in larger steps, 22, 27, 32, 38 and 44, for the five counters
		// that follow.
		if (!s.Write( __iAchieveActivePowerSkillX1000, 22 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieveActiveJerkX1000, 27 )) 
		{
			return false;
		}

		if (!s.Write( __iAchievePutFishAquariumX1000, 32 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieveLandingFishX10000, 38 )) 
		{
			return false;
		}

		if (!s.Write( __iAchieveLandingLv4FishX5000, 44 )) 
		{
			return false;
		}

		if (!s.Write( __bPutWaikikiBoss, 45 )) 
		{
			return false;
		}

		if (!s.Write( __bPutHanaumaBoss, 46 )) 
		{
			return false;
		}

		if (!s.Write( __bPutLahainaBoss, 47 )) 
		{
			return false;
		}

		if (!s.Write( __bPutLowerLakeBoss, 48 )) 
		{
			return false;
		}

		if (!s.Write( __bPutBigIslandBoss, 49 )) 
		{
			return false;
		}

		if (!s.Write( __bPutCristalBayBoss, 50 )) 
		{
			return false;
		}

		if (!s.Write( __bPutChallengerDeepBoss, 51 )) 
		{
			return false;
		}

		if (!s.Write( __bPutPhillippineSeaBoss, 52 )) 
		{
			return false;
		}

		if (!s.Write( __bPutPacificOceanBoss, 53 )) 
		{
			return false;
		}

		if (!s.Write( __bPutAmazonDeltaBoss, 54 )) 
		{
			return false;
		}

		if (!s.Write( __bPutAmazonRiverBoss, 55 )) 
		{
			return false;
		}

		if (!s.Write( __bPutNegroBoss, 56 )) 
		{
			return false;
		}


		// Reached only when all 30 fields were accepted by the stream.
		return true;
	}


	/// <summary>
	/// Uses the same order and tags as Write. A failed field returns false and leaves this instance
	/// partly updated: earlier fields are already overwritten and later ones are unchanged.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read( __fTotalPlayTime, 1 )) 
		{
			return false;
		}
	
		if (!s.Read( __iCastingCount, 2 )) 
		{
			return false;
		}
	
		if (!s.Read( __iCatchCount, 4 )) 
		{
			return false;
		}
	
		// ReadArray works on the existing list object returned by the property; this method never
		// replaces the list reference itself.
		if (!s.ReadArray( m_listNewItem, 5 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieve9CycleX100, 7 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieve15CycleX1000, 10 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieve10ThousandG, 11 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieve100ThousandG, 12 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieve500ThousandG, 13 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieveMillionG, 14 )) 
		{
			return false;
		}
	
		if (!s.Read( __bAchieveSetNamedItem, 15 )) 
		{
			return false;
		}
	
		if (!s.Read( __bAchieveSetSpecialItem, 16 )) 
		{
			return false;
		}
	
		if (!s.Read( __bAchieveSetLegendItem, 17 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieveActivePowerSkillX1000, 22 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieveActiveJerkX1000, 27 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchievePutFishAquariumX1000, 32 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieveLandingFishX10000, 38 )) 
		{
			return false;
		}
	
		if (!s.Read( __iAchieveLandingLv4FishX5000, 44 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutWaikikiBoss, 45 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutHanaumaBoss, 46 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutLahainaBoss, 47 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutLowerLakeBoss, 48 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutBigIslandBoss, 49 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutCristalBayBoss, 50 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutChallengerDeepBoss, 51 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutPhillippineSeaBoss, 52 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutPacificOceanBoss, 53 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutAmazonDeltaBoss, 54 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutAmazonRiverBoss, 55 )) 
		{
			return false;
		}
	
		if (!s.Read( __bPutNegroBoss, 56 )) 
		{
			return false;
		}
	

		return true;
	}

	/// <summary>
	/// Scalars go under "m" plus their stream tag, so keys for the unused tags, such as m3 and m6,
	/// never appear.
	/// </summary>
	public override void Write(JSONObject json)
	{
				json.SetField("m1", m_fTotalPlayTime );
				json.SetField("m2", m_iCastingCount );
				json.SetField("m4", m_iCatchCount );
		{
			// The list becomes a JSON array under m5. Each entry writes itself into a fresh
			// object, and the objects are added in list order, so an empty list still yields an
			// empty array under m5.
			JSONObject child = JSONObject.arr; 
			foreach(FishingKeyValue item in m_listNewItem)
			{
				JSONObject node = JSONObject.obj; 
				item.Write(node);
				child.Add(node);
			}
			json.SetField("m5", child );
		}	
				json.SetField("m7", m_iAchieve9CycleX100 );
				json.SetField("m10", m_iAchieve15CycleX1000 );
				json.SetField("m11", m_iAchieve10ThousandG );
				json.SetField("m12", m_iAchieve100ThousandG );
				json.SetField("m13", m_iAchieve500ThousandG );
				json.SetField("m14", m_iAchieveMillionG );
				// Bools are stored as JSON bools and come back through the b field on read.
				json.SetField("m15", m_bAchieveSetNamedItem );
				json.SetField("m16", m_bAchieveSetSpecialItem );
				json.SetField("m17", m_bAchieveSetLegendItem );
				json.SetField("m22", m_iAchieveActivePowerSkillX1000 );
				json.SetField("m27", m_iAchieveActiveJerkX1000 );
				json.SetField("m32", m_iAchievePutFishAquariumX1000 );
				json.SetField("m38", m_iAchieveLandingFishX10000 );
				json.SetField("m44", m_iAchieveLandingLv4FishX5000 );
				json.SetField("m45", m_bPutWaikikiBoss );
				json.SetField("m46", m_bPutHanaumaBoss );
				json.SetField("m47", m_bPutLahainaBoss );
				json.SetField("m48", m_bPutLowerLakeBoss );
				json.SetField("m49", m_bPutBigIslandBoss );
				json.SetField("m50", m_bPutCristalBayBoss );
				json.SetField("m51", m_bPutChallengerDeepBoss );
				json.SetField("m52", m_bPutPhillippineSeaBoss );
				json.SetField("m53", m_bPutPacificOceanBoss );
				json.SetField("m54", m_bPutAmazonDeltaBoss );
				json.SetField("m55", m_bPutAmazonRiverBoss );
				json.SetField("m56", m_bPutNegroBoss );
	}

	/// <summary>
	/// Scalars are read without a presence check. Numbers arrive through the n field and are cast,
	/// and the (int) cast drops any fraction toward zero; for example, 12.9 under m2 becomes a
	/// casting count of 12.
	/// </summary>
	public override void Read(JSONObject json)
	{
				m_fTotalPlayTime =  		(float)json["m1"].n;
				m_iCastingCount =  		(int)json["m2"].n;
				m_iCatchCount =  		(int)json["m4"].n;
					// The list is read only when m5 holds an array; any other type leaves the list
					// exactly as it was.
					if(json["m5"].type == JSONObject.Type.ARRAY)
					{
						JSONObject arr_FishingKeyValue = json["m5"]; 
						foreach(JSONObject child in arr_FishingKeyValue.list)
						{
							// Entries that are not JSON objects are skipped with continue, after
							// an error log guarded by D.L, so the rest of the array still loads.
							if(child.type != JSONObject.Type.OBJECT)
							{
								if(D.L) Debug.LogError(  string.Format("json is not object,{0}" , child.type  ) );
								continue;
							}
							FishingKeyValue newItem = new FishingKeyValue();
							newItem.Read(child);
														// New items are appended and the list is not cleared
														// first, so reading into an instance that already
														// holds entries keeps the old ones ahead of the new.
														m_listNewItem.Add(newItem);
						}
					}
				// Counter keys m7 and m10 to m14 mirror the stream tags of the same fields.
				m_iAchieve9CycleX100 =  		(int)json["m7"].n;
				m_iAchieve15CycleX1000 =  		(int)json["m10"].n;
				m_iAchieve10ThousandG =  		(int)json["m11"].n;
				m_iAchieve100ThousandG =  		(int)json["m12"].n;
				m_iAchieve500ThousandG =  		(int)json["m13"].n;
				m_iAchieveMillionG =  		(int)json["m14"].n;
				m_bAchieveSetNamedItem =  		json["m15"].b;
				m_bAchieveSetSpecialItem =  		json["m16"].b;
				m_bAchieveSetLegendItem =  		json["m17"].b;
				m_iAchieveActivePowerSkillX1000 =  		(int)json["m22"].n;
				m_iAchieveActiveJerkX1000 =  		(int)json["m27"].n;
				m_iAchievePutFishAquariumX1000 =  		(int)json["m32"].n;
				m_iAchieveLandingFishX10000 =  		(int)json["m38"].n;
				m_iAchieveLandingLv4FishX5000 =  		(int)json["m44"].n;
				m_bPutWaikikiBoss =  		json["m45"].b;
				m_bPutHanaumaBoss =  		json["m46"].b;
				m_bPutLahainaBoss =  		json["m47"].b;
				m_bPutLowerLakeBoss =  		json["m48"].b;
				m_bPutBigIslandBoss =  		json["m49"].b;
				m_bPutCristalBayBoss =  		json["m50"].b;
				m_bPutChallengerDeepBoss =  		json["m51"].b;
				m_bPutPhillippineSeaBoss =  		json["m52"].b;
				m_bPutPacificOceanBoss =  		json["m53"].b;
				m_bPutAmazonDeltaBoss =  		json["m54"].b;
				m_bPutAmazonRiverBoss =  		json["m55"].b;
				m_bPutNegroBoss =  		json["m56"].b;
	}
}
