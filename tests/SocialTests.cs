// The social, ad and settings jobs (S1-S6, A1-A2, C1-C3, C5), each run through example/ as a user would, then the rules
// they rest on.
using Xunit;

/// <summary>
/// Each test starts the game's own process through StartRun.Play with a save and a command script,
/// then checks three things: the log in Output, the lines printed by each `screen` command (counted
/// from 0 in the order they ran) and the save read back afterwards.
/// </summary>
public class SocialTests
{
	/// <summary>
	/// Save entries that skip the intro and put the navigation tutorial at state 3. Tests that need
	/// more keys pass them through StartRun.With, which appends them after these.
	/// </summary>
	static readonly string[] AfterIntro = { "Show_Intro=0", "Navigation_Tutorial_State=3" };
	/// <summary>
	/// Waits 6 s for the start screen, taps NoThanksButton, then waits 3 s so the map is up. The
	/// trailing ';' lets further commands be appended directly.
	/// </summary>
	const string ToMap = "wait 6;click NoThanksButton;wait 3;";
	/// <summary>
	/// Builds on ToMap, so every script that starts with it has the options pop-up open before its
	/// own commands.
	/// </summary>
	const string Options = ToMap + "click OptionsButton;wait 1;";

	[Fact]
	public void S1_AResumeSyncsTimesOutAndTheBannerShowsTheErrorAndTheOptionsOfferTheLogin()
	{
		// Pausing and resuming starts a full sync. Screen 0, 3 s later, shows the working banner.
		// Screen 1, 30 s after that, shows the failed banner once the sync has timed out. Tapping
		// that banner opens the message on screen 2.
		StartRun lRun = StartRun.Play(ToMap + "pause;resume;wait 3;screen;wait 30;screen;click SyncFailed;wait 1;screen;"
			+ "click CloseButton;wait 1;click OptionsButton;wait 1;screen;click FacebookLoginButton", AfterIntro);
		Assert.Contains("Switching State: SS_START_FULL_SYNC", lRun.Output);
		Assert.Contains("FacebookSync/SyncPanel/SyncWorking", lRun.Screen(0));
		Assert.Contains("FacebookSync/SyncPanel/SyncFailed", lRun.Screen(1));
		Assert.DoesNotContain("SyncWorking", lRun.Screen(1));
		Assert.Contains("PUS_FACEBOOK_SYNC_MESSAGE_SCREEN/Header  label \"Sync failed\"", lRun.Screen(2));
		Assert.Contains("Synchronization timed out. Please check your internet connection.\"", lRun.Screen(2));
		Assert.Contains("RetryButton", lRun.Screen(2));
		Assert.Contains("LogInRow/FacebookLoginButton", lRun.Screen(3));
		Assert.DoesNotContain("FacebookLogoutButton", lRun.Screen(3));
		Assert.Contains("LoginBonus/Label  label \"Log in and get 5 hearts\"", lRun.Screen(3));
		// FacebookLoginButton is the last command and no screen follows it, so its effect is
		// checked only through this external-call line in the log.
		Assert.Contains("ExternalCall: FacebookLogin()", lRun.Output);
	}

	[Fact]
	public void S2_TheLevelPanelAsksForTheFriendsLeaderboardAndItsInviteButtonsOpenTheInvites()
	{
		// Screen 0 is taken with the level panel open. The test checks that row 6 offers an invite
		// and that no row anywhere shows a send-heart button. Row 1's invite button then opens the
		// invite pop-up on screen 1.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click Level1;wait 1;screen;click LB_Nr_1/FB_InviteFriend;wait 1;screen", AfterIntro);
		Assert.Contains("Facebook Leaderboard checking for friends", lRun.Output);
		Assert.Contains("Leaderboard/LB_Nr_6/FB_InviteFriend", lRun.Screen(0));
		Assert.DoesNotContain("FB_SendHeart", lRun.Screen(0));
		Assert.Contains("PUS_PREFILLED_INVITE_FRIENDS_SCREEN/Title", lRun.Screen(1));
	}

	[Fact]
	public void S3_TheInboxOpensEmptyWithoutABadgeAndLeadsToSendingHearts()
	{
		// The badge check uses screen 0, taken on the map before the inbox opens. SendButton is
		// the last command, so it is checked only through the log line.
		StartRun lRun = StartRun.Play(ToMap + "screen;click RequestsButton;wait 1;screen;click SendHeartsButton;wait 1;screen;click SendButton", AfterIntro);
		Assert.DoesNotContain("RequestsButton/Badge", lRun.Screen(0));
		Assert.Contains("PUS_REQUESTS_SCREEN/NoRequests  label \"No requests\"", lRun.Screen(1));
		Assert.DoesNotContain("RequestEntry", lRun.Screen(1));
		Assert.Contains("PUS_PREFILLED_SEND_HEART_SCREEN/Title", lRun.Screen(2));
		Assert.DoesNotContain("FriendEntry", lRun.Screen(2));
		Assert.Contains("Sending Send Heart Request", lRun.Output);
	}

	[Fact]
	public void S4_WithoutFriendsTheInviteShowsNoRowAndSendsAtOnce()
	{
		// The invite pop-up is opened with no friend rows in it. After SendButton, screen 1 must
		// not show the NeedMoreFriends notice, and the request must be logged.
		StartRun lRun = StartRun.Play(ToMap + "click InviteButton;wait 1;screen;click SendButton;wait 1;screen", AfterIntro);
		Assert.DoesNotContain("FriendEntry", lRun.Screen(0));
		Assert.DoesNotContain("NeedMoreFriends", lRun.Screen(1));
		Assert.Contains("Sending Invite Request", lRun.Output);
	}

	[Fact]
	public void S5_TheLoginPopUpSwitchesBetweenSinaAndTencent()
	{
		// This script runs without ToMap, so the login button is tapped on the start screen. The
		// two tab clicks have no wait between them, and screen 1 is expected to reflect both at
		// once.
		StartRun lRun = StartRun.Play("wait 6;click LoginButton;wait 1;screen;click TencentTab;click TencentRankingTab;screen;click CloseButton;wait 1", AfterIntro);
		// The trailing "\n" ties the match to the exact sprite name, so the "LOGIN_Tab_Sina_Off"
		// line seen on screen 1 does not satisfy it.
		Assert.Contains("Login/SinaTab/Background  sprite LOGIN_Tab_Sina\n", lRun.Screen(0));
		Assert.Contains("Login/SinaLoginButton", lRun.Screen(0));
		Assert.DoesNotContain("TencentLoginButton", lRun.Screen(0));
		Assert.Contains("Ranking/SinaRankingLogin", lRun.Screen(0));
		Assert.Contains("Login/SinaTab/Background  sprite LOGIN_Tab_Sina_Off", lRun.Screen(1));
		Assert.Contains("Login/TencentLoginButton", lRun.Screen(1));
		Assert.DoesNotContain("SinaLoginButton", lRun.Screen(1));
		Assert.Contains("Ranking/TencentRankingLogin", lRun.Screen(1));
		Assert.DoesNotContain("SinaRankingLogin", lRun.Screen(1));
		Assert.Contains("ShowSinaUser.....OnDisable", lRun.Output);
	}

	[Fact]
	public void S6_MoreGamesAndRateLeaveTheGameButNotWhileTheLoginIsOpen()
	{
		// MoreGameButton is clicked twice: first while the login pop-up is open, then after it
		// closes. Because Assert.Single demands exactly one more-games call in the log, the first
		// click must do nothing.
		StartRun lRun = StartRun.Play("wait 6;click LoginButton;click MoreGameButton;click CloseButton;wait 1;click MoreGameButton;click RateButton;click ShareButton", AfterIntro);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(lRun.Output, "valdedor_sdk_4_game: ShowMoreGamesPage"));
		Assert.Contains("OpenURL: http://promo.example?from=studio", lRun.Output);
	}

	[Fact]
	public void A1_TheSaleShowsAtTheStartAndLeadsToTheAmuletShop()
	{
		// Progress 7 with the sale flag set shows the sale. NoSaleBelowTheAdvertisingLevel sets
		// the same flag at progress 5 and expects no sale.
		StartRun lRun = StartRun.Play("wait 6;screen;click SaleBuyButton;wait 1;screen", StartRun.With(AfterIntro, "Player_Progress=7", "Show_Sale_Banner=1"));
		Assert.Contains("PUS_AMULET_SALE_PESENTATION/Procent  label \"50%\"", lRun.Screen(0));
		Assert.Contains("PUS_AMULET_SALE_PESENTATION/SaleTitle  label \"Amulet sale\"", lRun.Screen(0));
		Assert.Contains("SaleBanner/Procent  label \"50%\"", lRun.Screen(0));
		Assert.Contains("PUS_AMULET_SCREEN/Title", lRun.Screen(1));
	}

	[Fact]
	public void A2_TheOfferWallOpensFromTheOptionsAndCloses()
	{
		// Awall3 and ShowHeartButton are tapped with no wait between them. Screen 1 shows the wall
		// gone while the options stay open. In the second half of the script, the wall's close
		// button on screen 2 leaves neither the wall nor the options showing.
		StartRun lRun = StartRun.Play(Options + "click ShowAwall;wait 1;screen;click Awall3;click ShowHeartButton;screen;"
			+ "click ShowAwall;wait 1;click AwallColseButton;wait 1;screen", AfterIntro);
		Assert.Contains("AwallPopUp/Awall6", lRun.Screen(0));
		Assert.DoesNotContain("AwallPopUp", lRun.Screen(1));
		Assert.Contains("PUS_OPTIONS_SCREEN", lRun.Screen(1));
		Assert.DoesNotContain("AwallPopUp", lRun.Screen(2));
		Assert.DoesNotContain("PUS_OPTIONS_SCREEN", lRun.Screen(2));
	}

	[Fact]
	public void A2_TheOfferWallClosedByItsButtonSlidesInAgain()
	{
		// The wall is closed by its button, the options are reopened and the wall is opened again.
		// The wall must slide back in with its close button.
		StartRun lRun = StartRun.Play(Options + "click ShowAwall;wait 1;click AwallColseButton;wait 1;click OptionsButton;wait 1;click ShowAwall;wait 1;screen", AfterIntro);
		Assert.Contains("AwallPopUp/Awall6", lRun.Screen(0));
		Assert.Contains("AwallPopUp/AwallColseButton", lRun.Screen(0));
	}

	[Fact]
	public void C1_TheSettingsMenuSlidesInAndItsInfoPopUpsAndCheckWork()
	{
		// Screen 0 is taken before OptionsButton is tapped. The final NotificationsButton tap has
		// no screen after it and is checked only through the saved Push_Notifications value of 0.
		StartRun lRun = StartRun.Play(ToMap + "screen;click OptionsButton;wait 1;click MusicInfo;wait 1;screen;click InfoCloseButton;wait 1;screen;click NotificationsButton", AfterIntro);
		Assert.Contains("SettingMenu/SettingMenuPanel/OptionsButton", lRun.Screen(0));
		Assert.DoesNotContain("ShowAwall", lRun.Screen(0));
		Assert.Contains("SettingsPopup/Desc  label \"Turn the music or the sound effects off and on.\"", lRun.Screen(1));
		Assert.DoesNotContain("MusicRow", lRun.Screen(1));
		Assert.DoesNotContain("SettingsPopup", lRun.Screen(2));
		Assert.Contains("MusicRow/MusicButton", lRun.Screen(2));
		Assert.Equal("0", lRun.Save["Push_Notifications"]);
	}

	[Fact]
	public void C2_TheMusicAndSoundButtonsMuteAndAreSaved()
	{
		// Muting keeps Music_Menu playing at volume 0 rather than stopping it, and both mutes are
		// saved as 1.
		StartRun lRun = StartRun.Play(Options + "screen;click MusicButton;click SoundButton;wait 1;screen", AfterIntro);
		Assert.Contains("Sounds/Music_Menu  plays Music_Menu at volume 1", lRun.Screen(0));
		Assert.Contains("Sounds/Music_Menu  plays Music_Menu at volume 0", lRun.Screen(1));
		Assert.Contains("MusicButton/Off", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Mute_Music"]);
		Assert.Equal("1", lRun.Save["Mute_Sound"]);
	}

	[Fact]
	public void C3_TheMapPlaysItsMusicAndTheZoomSound()
	{
		// The screen follows the world tap with no wait, so the zoom sound must already be playing
		// in the same step.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;screen", AfterIntro);
		Assert.Contains("Sounds/Music_Menu  plays Music_Menu", lRun.Screen(0));
		Assert.Contains("Sounds/Sound_Effects/AT_ZOOM  plays AT_ZOOM", lRun.Screen(0));
	}

	[Fact]
	public void C5_AForcedUpdateHidesTheOnlineButtons()
	{
		// Screen 0 is taken on the start screen, before NoThanksButton, where MoreGameButton must
		// already be hidden.
		StartRun lRun = StartRun.Play("wait 6;screen;click NoThanksButton;wait 3;click OptionsButton;wait 1;screen", StartRun.With(AfterIntro, "FORCE_UPDATE=1"));
		Assert.Contains("gui_main/Start/NoThanksButton", lRun.Screen(0));
		Assert.DoesNotContain("MoreGameButton", lRun.Screen(0));
		Assert.Contains("PUS_OPTIONS_SCREEN/MusicRow", lRun.Screen(1));
		Assert.DoesNotContain("FacebookLoginButton", lRun.Screen(1));
	}

	// ---- Rules ----

	[Fact]
	public void TheSyncBannerComesBackWithTheMapAndHidesWhenAWorldOpens()
	{
		// Opening world 1 and returning to the map starts the progress-request sync whose banner
		// shows on screen 0. Screen 1, taken 2 s after world 1 opens again, must have no sync
		// banner at all.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click BackToMapButton;wait 3;screen;click WorldMap/World1;wait 2;screen", AfterIntro);
		Assert.Contains("Switching State: SS_START_FB_PROGRESS_REQUEST_SYNC", lRun.Output);
		Assert.Contains("FacebookSync/SyncPanel/SyncWorking", lRun.Screen(0));
		Assert.DoesNotContain("FacebookSync", lRun.Screen(1));
	}

	[Fact]
	public void WithTheFacebookBonusTakenTheLoginOffersFriendsInstead()
	{
		// With FB_Bonus saved as 1, the login row no longer offers the bonus or shows its star.
		StartRun lRun = StartRun.Play(Options + "screen", StartRun.With(AfterIntro, "FB_Bonus=1"));
		Assert.Contains("LoginBonus/Label  label \"Log in to compete with friends\"", lRun.Screen(0));
		Assert.DoesNotContain("LoginBonus/Star", lRun.Screen(0));
	}

	[Fact]
	public void NoSaleBelowTheAdvertisingLevel()
	{
		StartRun lRun = StartRun.Play("wait 6;screen", StartRun.With(AfterIntro, "Player_Progress=5", "Show_Sale_Banner=1"));
		Assert.DoesNotContain("PUS_AMULET_SALE_PESENTATION", lRun.Screen(0));
	}

	[Fact]
	public void TheAdTimerCountsAndIsSavedOnPause()
	{
		// After 8 s the pause writes the timer. It is read as a float with the invariant culture
		// so the decimal point parses on any machine locale, and at least 7 s must have been
		// counted.
		StartRun lRun = StartRun.Play("wait 8;pause", AfterIntro);
		Assert.True(float.Parse(lRun.Save["InGame_Advertising_Timer"], System.Globalization.CultureInfo.InvariantCulture) >= 7f);
	}

	[Fact]
	public void ASavedMuteKeepsTheMusicSilentAndShowsTheOverlay()
	{
		// With Mute_Music saved as 1, the menu music plays at volume 0 from the start and the
		// options show the Off overlay.
		StartRun lRun = StartRun.Play(Options + "screen", StartRun.With(AfterIntro, "Mute_Music=1"));
		Assert.Contains("Sounds/Music_Menu  plays Music_Menu at volume 0", lRun.Screen(0));
		Assert.Contains("MusicButton/Off", lRun.Screen(0));
	}
}
