// Tests of PhpManager against the server stand-in (stubs/GameServer) started in-process on a free loopback port.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// runs frames (coroutines carry the requests) until done() or the time is up
	static void RunFrames(Func<bool> done, double seconds = 15)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			Engine.Step(0.02f);
			Thread.Sleep(5);
		}
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void LoginGivesUserInfoTheStoredUser()
	{
		GameServer server = GameServer.Start(0);
		try
		{
			PhpManager.ServerURL = server.Url;
			FishingResHubSession resHub = null;
			FishingResLogin resLogin = null;
			PhpManager.Instance.SendRequest(new FishingReqHubSession(), delegate(FishingResHubSession res)
			{
				resHub = res;
				PhpManager.Instance.SendRequest(new FishingReqLogin(), delegate(FishingResLogin res2) { resLogin = res2; });
			});
			RunFrames(() => resLogin != null);

			Assert.NotNull(resHub);
			Assert.False(resHub.IsReturnFail);
			Assert.NotNull(resLogin);
			Assert.False(resLogin.IsReturnFail);
			Assert.Equal(server.User.user_uid, UserInfo.UserUID);
			Assert.Equal(server.User.gold, UserInfo.Data.m_iGold);
			Assert.Equal(server.User.cash, UserInfo.Data.m_iCash);
			Assert.Equal(server.User.exp, UserInfo.Data.m_iExp);
			Assert.NotNull(UserInfo.Instance.GetItem(1002));
			Assert.Equal(server.User.aquariums[0].fish.Count, resLogin.m_listAquarium[0].m_listAquaFish.Count);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void UnreachableServerGivesTheFailureCallback()
	{
		PhpManager.ServerURL = "http://127.0.0.1:" + FreePort() + "/";
		bool called = false;
		bool success = true;
		SResFirstData first = null;
		FishingResLogin resLogin = null;
		PhpManager.Instance.SendSimple(new SReqFirstData(), delegate(bool ok, SResFirstData res) { called = true; success = ok; first = res; });
		PhpManager.Instance.SendRequest(new FishingReqLogin(), delegate(FishingResLogin res) { resLogin = res; });
		RunFrames(() => called && resLogin != null);

		Assert.True(called);
		Assert.False(success);
		Assert.NotNull(first);
		Assert.NotNull(resLogin);
		Assert.True(resLogin.IsReturnFail);
		Assert.Equal(BProtocolBase.RETURN_FAIL_NULL, resLogin.ReturnCode());
	}
}
