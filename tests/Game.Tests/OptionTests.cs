// Tests of the options job: the OptionScene as the Player reaches it (logged in), its popup's commands, and what
// OptionInfo keeps in option.txt for the next start.
using System.IO;
using UnityEngine;
using Xunit;

public class OptionTests
{
	const string Popup = "PopupOptionCamera(Clone)";

	static PopupOptionCamera OpenOptions()
	{
		TestHost.Login();
		MapInfo.m_strLastLeaveMapID = "MainTitleScene";			// the options opened from the main title's menu
		LocalizationData.LoadFontFromResources();		// the strings, as LoadingScene loads them
		Localization.SetLocale(LANGUAGE_OPTION.KOREA, true);
		OptionInfo.ChangeLanguage(LANGUAGE_OPTION.KOREA);
		TestHost.Load("OptionScene");
		Assert.NotNull(PopupOptionCamera.Instance);
		return PopupOptionCamera.Instance;
	}

	[Fact]
	public void ChangedOptions_AreApplied_SavedOnBack_AndLoadedAtTheNextStart()
	{
		PopupOptionCamera popup = OpenOptions();
		Assert.Equal("옵션", popup.m_textSceneTitle.Text);

		TestHost.Send(Popup, "OnGermany");
		Assert.Equal(LANGUAGE_OPTION.GERMANY, Localization.currentLanguage);
		Assert.Equal(5.2f, popup.m_textTerms.characterSize);		// the German terms button takes a smaller font

		TestHost.Send(Popup, "OnSpain");
		Assert.Equal("Options", popup.m_textSceneTitle.Text);		// no Spanish strings: the English ones

		TestHost.Send(Popup, "OnEnglish");
		Assert.Equal(LANGUAGE_OPTION.USA, Localization.currentLanguage);
		Assert.Equal("Options", popup.m_textSceneTitle.Text);
		Assert.Equal("Music", popup.m_textBGSound.Text);

		TestHost.Send(Popup, "ChangeVolumeBGM", "40");
		TestHost.Send(Popup, "ChangeSFX_OFF");
		TestHost.Send(Popup, "ChangeVIB_OFF");
		TestHost.Send(Popup, "ChangePush_ON");
		Assert.Equal(40, OptionInfo.nVolumeBGM);
		Assert.False(OptionInfo.m_bSFX);
		Assert.False(OptionInfo.bDeviceVib);
		Assert.True(OptionInfo.bUseDevicePush);
		Assert.True(popup.m_objSFXOnBtn.activeSelf);		// the "turn on" button shows while it is off

		TestHost.Send(Popup, "OnBack");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 5f), "back to the main title");

		// the next start reads option.txt
		OptionInfo.ChangeLanguage(LANGUAGE_OPTION.KOREA);
		OptionInfo.ChangeVolumeBGM(100);
		OptionInfo.ChangeVolumeSFXState(true);
		OptionInfo.ChangeDeviceVib(true);
		OptionInfo.LoadOptionData();
		Assert.Equal(LANGUAGE_OPTION.USA, OptionInfo.eLanguage);
		Assert.Equal(LANGUAGE_OPTION.USA, Localization.currentLanguage);
		Assert.Equal(40, OptionInfo.nVolumeBGM);
		Assert.False(OptionInfo.m_bSFX);
		Assert.False(OptionInfo.bDeviceVib);
		Assert.Equal("True", File.ReadAllLines(Application.persistentDataPath + "/option.txt")[10]);	// push, kept in the file
	}

	[Fact]
	public void BgmSlider_DraggedToZero_KeepsTheLastVolume_UnlessItWasAlmostSilent()
	{
		PopupOptionCamera popup = OpenOptions();
		popup.m_arrSlider[0].Value = 0.5f;
		Assert.Equal(50, OptionInfo.nVolumeBGM);
		popup.m_arrSlider[0].Value = 0f;
		Assert.Equal(50, OptionInfo.nVolumeBGM);
		Assert.Equal(0.5f, popup.m_arrSlider[0].Value, 3);

		popup.m_arrSlider[0].Value = 0.03f;
		Assert.Equal(3, OptionInfo.nVolumeBGM);
		popup.m_arrSlider[0].Value = 0f;
		Assert.Equal(0, OptionInfo.nVolumeBGM);

		// the reset button puts the volumes back to full
		TestHost.Send(Popup, "OnReset");
		Assert.Equal(100, OptionInfo.nVolumeBGM);
		Assert.Equal(1f, popup.m_arrSlider[0].Value, 3);
	}

	[Fact]
	public void WithoutASavedFile_TheLanguageFollowsTheDevice()
	{
		TestHost.Start();
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ko-KR");	// a Korean device
		OptionInfo.ChangeLanguage(LANGUAGE_OPTION.USA);
		OptionInfo.LoadOptionData();
		Assert.Equal("ko", PluginInfo.GetLanguage().ToLower());	// the device's language
		Assert.Equal(LANGUAGE_OPTION.KOREA, OptionInfo.eLanguage);
		Assert.Equal(OptionInfo.eLanguage, Localization.currentLanguage);
	}
}
