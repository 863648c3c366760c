/*
 * Login request with no payload: its binary and JSON Write/Read touch no fields and always
 * succeed, so the packet carries only id 45, and its reply is a FishingResLogin from NewRes.
 */
using System;
using UnityEngine;

public class FishingReqLogin : BProtocolBase
{
    public FishingReqLogin()
    {
    }

    public static UInt16 PACKET_ID	{ get { return 45;} }

    public delegate void ResFunc(FishingResLogin res);

    public FishingResLogin NewRes		{ get { return new FishingResLogin(); } }

    public override UInt16 PacketID() { return PACKET_ID; }

    public void Set(FishingReqLogin v)
    {

        if( IsCrypt )
        {
            SetCrypt();
        }
    }

    public override void SetCrypt()
    {
        base.SetCrypt();
    }

    public override bool Write(BProtocolStreamWrite s)
    {


        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {


        return true;
    }

    public override void Write(JSONObject json)
    {

    }

    public override void Read(JSONObject json)
    {
    }

}
