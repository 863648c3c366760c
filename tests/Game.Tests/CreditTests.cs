// Tests of the credits job: the CreditScene as the Player reaches it (options' credit button), the list scrolled to its
// last credit, the fish caught in a white-out (the end), and the way back to the options.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CreditTests
{
	[Fact]
	public void Credits_ScrollToTheLastCredit_EndWithTheCatch_AndGoBackToTheOptions()
	{
		TestHost.InstallPatch(TestHost.Login());		// the water the credits' map loads
		MapInfo.m_strLastLeaveMapID = "MainTitleScene";
		List<string> errors = new List<string>();
		Action<string> keep = Engine.Log;
		Engine.Log = s => { if (s.Contains("Exception")) errors.Add(s); keep(s); };
		try
		{
			TestHost.Load("OptionScene");
			TestHost.Send("PopupOptionCamera(Clone)", "OnCredit");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "CreditScene" && CreditUIObject.Instance != null, 5f), "credits");
			CreditProc proc = GameObject.FindWithTag("MainCamera").GetComponent<CreditProc>();
			CreditUIObject ui = CreditUIObject.Instance;
			TestHost.Frames(() => false, 0.2f);
			Transform last = ui.m_tmLastCredit;
			float bottom = -GameObject.FindWithTag("UICamera").camera.orthographicSize;
			Assert.True(last.position.y < bottom, "the last credit starts below the screen");

			// the list scrolls up until the last credit shows at the bottom of the screen; then the fish jumps, the
			// screen whites out, the texts go, and the fish hangs before the camera
			Assert.True(TestHost.Frames(() => proc.m_eCreditState == CREDIT_STATE.Landing, 600f), "last credit, the fish lands");
			Assert.True(last.position.y > bottom);
			Assert.Equal(10.45f, TargetFishInfo.m_fVirtualDist);
			bool ended = false;
			Assert.True(TestHost.Frames(() => (ended |= proc.m_eCreditState == CREDIT_STATE.Ending) && proc.m_eCreditState == CREDIT_STATE.Idle, 10f), "the end");
			Assert.False(ui.m_CreditData[20].textTitle.gameObject.activeSelf);
			Assert.False(ui.m_CreditData[0].textName[0].gameObject.activeSelf);
			Assert.Empty(errors);

			// back: to the options, where the credits were opened
			TestHost.Send("CreditUIObject", "OnSceneEscape");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "OptionScene", 5f), "back to the options");
		}
		finally { Engine.Log = keep; }
	}
}
