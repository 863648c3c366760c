// Tests of PhpManager against the server stand-in (stubs/GameServer) started in-process on a free loopback port.
using System.Net;
using System.Net.Sockets;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class ServerTests
{
	[Fact]
	public void LoginGivesUserInfoTheStoredUser()
	{
		GameServer server = TestHost.Login();
		try
		{
			Assert.Equal(server.User.user_uid, UserInfo.UserUID);
			Assert.Equal(server.User.gold, UserInfo.Data.m_iGold);
			Assert.Equal(server.User.cash, UserInfo.Data.m_iCash);
			Assert.Equal(server.User.exp, UserInfo.Data.m_iExp);
			Assert.Equal(server.User.level, GameData.GetLevelByExp(UserInfo.Data.m_iExp));
			Assert.NotNull(UserInfo.Instance.GetItem(server.User.items[0].uid));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void UnreachableServerGivesTheFailureCallback()
	{
		Engine.Reset();
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		PhpManager.ServerURL = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
		l.Stop();

		bool called = false;
		bool success = true;
		SResFirstData first = null;
		FishingResLogin resLogin = null;
		PhpManager.Instance.SendSimple(new SReqFirstData(), delegate(bool ok, SResFirstData res) { called = true; success = ok; first = res; });
		PhpManager.Instance.SendRequest(new FishingReqLogin(), delegate(FishingResLogin res) { resLogin = res; });
		Assert.True(TestHost.Frames(() => called && resLogin != null));

		Assert.False(success);
		Assert.NotNull(first);
		Assert.True(resLogin.IsReturnFail);
		Assert.Equal(BProtocolBase.RETURN_FAIL_NULL, resLogin.ReturnCode());
	}
}
