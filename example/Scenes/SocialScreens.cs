// Host (example/): the social, ad and settings parts of "GUI_Main": the title's online buttons, the Facebook sync
// banner, the level panel's friends leaderboard, house ads and the sale banner, the settings menu's buttons and the
// pop-up screens of these jobs (options, requests, friend selectors, sync message, login tabs, offer wall, sale).
// Facebook, Sina, Tencent and the ad networks are not here: these are only the game's own screens.
using UnityEngine;

/// <summary>
/// Static builder for the social, settings and offer-wall widgets of "GUI_Main". Two static fields
/// carry objects between its builders, so the order of calls matters: BuildSyncMessage and
/// BuildOptions must run before BuildMain and FillSettingMenu read what they stored.
/// </summary>
public static class SocialScreens
{
	/// <summary>
	/// Set by BuildSyncMessage and read by BuildSyncBanner (the failed button and the manager). If
	/// the banner is built first, both receive null.
	/// </summary>
	static FacebookSyncMessageManager ourSyncMessages;
	/// <summary>
	/// The options screen's offer-wall button, set by BuildOptions. FillSettingMenu returns it and
	/// BuildMain fetches its ShowAwallSetting from it, so BuildOptions has to come first. Without
	/// it, FillSettingMenu returns null and BuildMain's GetComponent call throws.
	/// </summary>
	static GameObject ourShowAwall;

	// The GUI camera above a widget (ScaleScreen centres on it).
	static Camera CameraOf(GameObject aObject)
	{
		// The walk starts at the object itself, not at its parent, so a widget placed directly on
		// a camera gets that camera.
		Transform lParent = aObject.transform;
		// The object must sit under a Camera. Past the root, lParent becomes null and the next
		// GetComponent call throws.
		while (lParent.GetComponent<Camera>() == null)
		{
			lParent = lParent.parent;
		}
		return lParent.GetComponent<Camera>();
	}

	// A pop-up shown and hidden by its own ScaleScreen (not by PopUpManager): saved active, its ScaleScreen shrinks it
	// to nothing at load.
	static ScaleScreen InnerPopUp(GameObject aParent, string aName)
	{
		// The camera is looked up from aParent rather than from the new object, which gives the
		// same result because the new object is built under aParent.
		GameObject lObject = Build.Object(aName, aParent);
		Build.SlicedSprite(lObject, "Background", "POPUP_Background_Small");
		ScaleScreen lScreen = lObject.AddComponent<ScaleScreen>();
		lScreen.myCamera = CameraOf(aParent);
		return lScreen;
	}

	/// <summary>
	/// A tab button drawn with aSprite when idle or hovered and with aSprite + "_Off" while
	/// pressed. For example, "LOGIN_Tab_Sina" switches to "LOGIN_Tab_Sina_Off".
	/// </summary>
	static GameObject Tab(GameObject aParent, string aName, string aSprite, Vector3 aPosition)
	{
		GameObject lTab = Build.Button(aParent, aName, aSprite, aPosition);
		UIImageButton lImage = lTab.AddComponent<UIImageButton>();
		// Expects Build.Button to have created a child named "Background" carrying a UISprite. The
		// image swap targets that child, not the button root.
		lImage.target = Build.Find(lTab, "Background").GetComponent<UISprite>();
		lImage.normalSprite = aSprite;
		lImage.hoverSprite = aSprite;
		lImage.pressedSprite = aSprite + "_Off";
		return lTab;
	}

	// ---- GUI_Main: title buttons, sync banner, leaderboard, ads (after the pop-ups are built) ----

	public static void BuildMain(GameObject aAnchor, GameObject aTitle)
	{
		// The title's online buttons (hidden when an update is forced).
		GameObject lOnline = Build.Object("Online", aTitle, new Vector3(0f, -300f, 0f));
		lOnline.AddComponent<CheckForceUpdate>();
		// The three buttons sit at x -200, 0 and 200 inside "Online", which is itself 300 below
		// the title, so CheckForceUpdate on their parent covers all three.
		Build.Button(lOnline, "MoreGameButton", "TITLE_Button_MoreGames", new Vector3(-200f, 0f, 0f)).AddComponent<MoreGame>();
		Build.Button(lOnline, "RateButton", "TITLE_Button_Rate", Vector3.zero).AddComponent<iDianPing>();
		Build.Button(lOnline, "ShareButton", "TITLE_Button_Share", new Vector3(200f, 0f, 0f)).AddComponent<ShareSns>();

		// Reads ourSyncMessages, so BuildSyncMessage must already have run for the banner's failed
		// button to open the sync message.
		BuildSyncBanner(aAnchor);
		// The leaderboard is hung under the existing "WorldMenu/Menu" path, so that menu must
		// already be built under the anchor.
		BuildLeaderboard(Build.Find(aAnchor, "WorldMenu/Menu"));

		Build.Object("InGameAdvertising", aAnchor).AddComponent<InGameAdvertisingController>();
		GameObject lSale = Build.Button(aAnchor, "SaleBanner", "SALE_Banner", new Vector3(-400f, 150f, 0f));
		// The sale banner's percentage label starts empty. The same object also carries
		// SalePresentationButton, so pressing the banner and pressing the sale screen's buy button
		// share one behaviour.
		lSale.AddComponent<SaleBanner>().myProcentageLabel = Build.Label(lSale, "Procent", "");
		lSale.AddComponent<SalePresentationButton>();

		// This links two separately built parts. The offer wall is built under the anchor's
		// PopUpManager, and the options screen's ShowAwall button, stored earlier by BuildOptions,
		// gets it as myAwallPopUp.
		ourShowAwall.GetComponent<ShowAwallSetting>().myAwallPopUp = BuildAwall(Build.Find(aAnchor, "PopUpManager"));
	}

	// The sync banner: its panel slides down by 2109.25 (FacebookSyncManager's tween) from above the screen.
	static void BuildSyncBanner(GameObject aAnchor)
	{
		GameObject lBase = Build.Object("FacebookSync", aAnchor, new Vector3(300f, -1829.25f, 0f));
		lBase.AddComponent<UIAnchor>();
		GameObject lPanel = Build.Object("SyncPanel", lBase);
		Build.Sprite(lPanel, "Background", "FB_Sync_Banner");
		GameObject lIcon = Build.Sprite(lPanel, "SyncIcon", "FB_Sync_Icon").gameObject;
		GameObject lWorking = Build.Sprite(lPanel, "SyncWorking", "FB_Sync_Working").gameObject;
		GameObject lSuccess = Build.Sprite(lPanel, "SyncSuccess", "FB_Sync_Success").gameObject;
		// Only the icon and the working sprite start active. Success and failed stay hidden until
		// FacebookSyncManager shows them.
		lSuccess.SetActive(false);
		GameObject lFailed = Build.Button(lPanel, "SyncFailed", "FB_Sync_Failed");
		// The failed badge is a button, and pressing it opens the sync message screen built by
		// BuildSyncMessage.
		lFailed.AddComponent<FacebookShowSyncMessageScreen>().mySyncScreen = ourSyncMessages;
		lFailed.SetActive(false);

		// The manager lives on the base object and receives every piece, including the base
		// itself, so it can move the base and switch the sprites it owns.
		FacebookSyncManager lManager = lBase.AddComponent<FacebookSyncManager>();
		lManager.myPanel = lPanel;
		lManager.mySyncBaseObject = lBase;
		lManager.mySyncIcon = lIcon;
		lManager.mySyncWorking = lWorking;
		lManager.mySyncSuccess = lSuccess;
		lManager.mySyncFailed = lFailed;
		lManager.myStatusManager = ourSyncMessages;
	}

	// The friends leaderboard of the level panel: rows LB_Nr_1..6, each with a picture, a name, the heart buttons and
	// an invite button that opens the invite-friends selector.
	static void BuildLeaderboard(GameObject aMenu)
	{
		// The board is built inactive and switched on only at the end, so FacebookLeaderboard's
		// Awake runs after its arrays and labels are assigned.
		GameObject lBoard = Build.Inactive("Leaderboard", aMenu);
		lBoard.transform.localPosition = new Vector3(0f, -110f, 0f);
		// Index i in both arrays matches row LB_Nr_(i + 1), so picture and name pairs line up by
		// row.
		UITexture[] lTextures = new UITexture[6];
		UISysFontLabel[] lNames = new UISysFontLabel[6];
		for (int i = 0; i < 6; i++)
		{
			// x = (i - 2.5) * 110 centres the six rows on 0, 110 apart. Row 1 sits at -275 and row
			// 6 at 275.
			GameObject lRow = Build.Object("LB_Nr_" + (i + 1), lBoard, new Vector3((i - 2.5f) * 110f, 0f, 0f));
			lTextures[i] = Build.Child<UITexture>(lRow, "Picture");
			lNames[i] = Build.Child<UISysFontLabel>(lRow, "Name");
			Build.Button(lRow, "FB_SendHeart", "FB_Button_SendHeart");
			Build.Button(lRow, "FB_AskHeart", "FB_Button_AskHeart");
			GameObject lInvite = Build.Button(lRow, "FB_InviteFriend", "FB_Button_Invite");
			lInvite.AddComponent<FBInviteButton>();
			GUI_PM_Button_Show_PopUp lShow = lInvite.AddComponent<GUI_PM_Button_Show_PopUp>();
			lShow.myOnlyOnPause = false;
			// Every row's invite button opens the same prefilled invite-friends selector,
			// whichever row it sits in.
			lShow.myScreenToShow = PopUpScreens.PUS_PREFILLED_INVITE_FRIENDS_SCREEN;
			Build.Sprite(lRow, "PlayerSelection", "FB_PlayerSelection");

			// A friend's challenge picture, hidden until a picture has loaded.
			UITexture lChallenge = Build.Child<UITexture>(lRow, "Challenge");
			// The blank material is kept as myDefaultMaterial, so ChallangeButton holds the same
			// material the texture started with.
			lChallenge.material = Build.BlankMaterial();
			ChallangeButton lButton = lChallenge.gameObject.AddComponent<ChallangeButton>();
			lButton.myDefaultMaterial = lChallenge.material;
			lButton.myAccept = Build.Sprite(lChallenge.gameObject, "Accept", "FB_Challenge_Accept").gameObject;
			lButton.myFrame = Build.Sprite(lChallenge.gameObject, "Frame", "FB_Challenge_Frame").gameObject;
		}
		FacebookLeaderboard lLeaderboard = lBoard.AddComponent<FacebookLeaderboard>();
		lLeaderboard.myFBTextures = lTextures;
		lLeaderboard.myFBLabels = lNames;
		// Only three placement labels exist, against six rows.
		lLeaderboard.myLeaderBoardPlacementLabels = new UILabel[] { Build.Label(lBoard, "Place1", ""), Build.Label(lBoard, "Place2", ""), Build.Label(lBoard, "Place3", "") };
		lLeaderboard.myLoadingScreen = Build.Object("Loading", lBoard);
		lBoard.SetActive(true);
	}

	// ---- The settings menu's panel: the options, the request inbox (with its badge) and the invite selector ----

	public static GameObject FillSettingMenu(GameObject aMenu, GameObject aArrowShow, GameObject aArrowHide)
	{
		// The show arrow's widget list holds just its Background sprite.
		aArrowShow.AddComponent<SettingArrowShow>().myWidgets = Build.List<UIWidget>(Build.Find(aArrowShow, "Background").GetComponent<UISprite>());
		aArrowHide.AddComponent<UIPanel>();
		// The hide arrow gets its own UIPanel and hands its transform to SettingArrowHide.
		aArrowHide.AddComponent<SettingArrowHide>().myTransform = aArrowHide.transform;

		GameObject lOptions = Build.Button(aMenu, "OptionsButton", "SETTINGS_Options", new Vector3(0f, 80f, 0f));
		GUI_PM_Button_Show_PopUp lShowOptions = lOptions.AddComponent<GUI_PM_Button_Show_PopUp>();
		lShowOptions.myOnlyOnPause = false;
		lShowOptions.myScreenToShow = PopUpScreens.PUS_OPTIONS_SCREEN;

		GameObject lRequests = Build.Button(aMenu, "RequestsButton", "SETTINGS_Requests", new Vector3(0f, 160f, 0f));
		// Requests uses the friend-select button type, while options and invite use the plain
		// show-pop-up button.
		lRequests.AddComponent<GUI_PM_Friend_Select_Button>().myScreenToShow = PopUpScreens.PUS_REQUESTS_SCREEN;
		GameObject lRequestBadge = Build.Sprite(lRequests, "Badge", "SETTINGS_Badge").gameObject;
		// The badge label starts at "0" and holds the badge sprite, so
		// FacebookUpdateLabelOnRequestRecieved can show or hide that sprite.
		Build.Label(lRequests, "BadgeLabel", "0").gameObject.AddComponent<FacebookUpdateLabelOnRequestRecieved>().myBadgeIcon = lRequestBadge;

		GameObject lInvite = Build.Button(aMenu, "InviteButton", "SETTINGS_Invite", new Vector3(0f, 240f, 0f));
		GUI_PM_Button_Show_PopUp lShowInvite = lInvite.AddComponent<GUI_PM_Button_Show_PopUp>();
		lShowInvite.myOnlyOnPause = false;
		lShowInvite.myScreenToShow = PopUpScreens.PUS_PREFILLED_INVITE_FRIENDS_SCREEN;
		// The return value is whatever BuildOptions stored, and null if the options screen has not
		// been built yet.
		return ourShowAwall;
	}

	// ---- Pop-up screens (PopUpManager) ----

	// Options: music and sound, the Facebook log-in row, a checked setting, info buttons and the offer wall.
	public static void BuildOptions(GameObject aScreen)
	{
		// Rows stack downward: music at 80, restore at 0, log-in at -80, the notification check at
		// -160 and the version label at -230.
		GameObject lMusicRow = Build.Object("MusicRow", aScreen, new Vector3(0f, 80f, 0f));
		AudioButton lMusic = Build.Button(lMusicRow, "MusicButton", "OPTIONS_Music", new Vector3(-100f, 0f, 0f)).AddComponent<AudioButton>();
		// Each AudioButton keeps its state under its own PlayerPrefs key and gets an "Off" overlay
		// child. Only the sound button sets myIsMusic, to false.
		lMusic.myPlayerPrefKey = "Mute_Music";
		lMusic.myOverlay = Build.Sprite(lMusic.gameObject, "Off", "OPTIONS_Off").gameObject;
		AudioButton lSound = Build.Button(lMusicRow, "SoundButton", "OPTIONS_Sound", new Vector3(50f, 0f, 0f)).AddComponent<AudioButton>();
		lSound.myPlayerPrefKey = "Mute_Sound";
		lSound.myIsMusic = false;
		lSound.myOverlay = Build.Sprite(lSound.gameObject, "Off", "OPTIONS_Off").gameObject;

		GameObject lRestoreRow = Build.Object("RestoreRow", aScreen, new Vector3(0f, 0f, 0f));
		// The restore row has only a label here. Its info button is added further down.
		Build.Label(lRestoreRow, "Label", "Restore purchases");

		GameObject lLogInRow = Build.Object("LogInRow", aScreen, new Vector3(0f, -80f, 0f));
		// CheckForceUpdate is on the log-in row as a whole, as it is on the title's online
		// buttons.
		lLogInRow.AddComponent<CheckForceUpdate>();
		GameObject lLogIn = Build.Button(lLogInRow, "FacebookLoginButton", "OPTIONS_FB_Login", new Vector3(-100f, 0f, 0f));
		lLogIn.AddComponent<FacebookCallButton>().myCallString = "FacebookLogin";
		// Log-in and log-out share the position (-100, 0). SettingsController receives both below.
		GameObject lLogOut = Build.Button(lLogInRow, "FacebookLogoutButton", "OPTIONS_FB_Logout", new Vector3(-100f, 0f, 0f));
		// Logging out is sent as a PM_FACEBOOK_LOGGED_OUT message, while logging in goes through
		// FacebookCallButton with the call string "FacebookLogin".
		lLogOut.AddComponent<GUI_PM_Button_Real>().myEventMessage = PMMessageType.PM_FACEBOOK_LOGGED_OUT;
		GameObject lBonus = Build.Object("LoginBonus", lLogInRow, new Vector3(100f, 0f, 0f));
		DontShowIfFBActive lDontShow = lBonus.AddComponent<DontShowIfFBActive>();
		lDontShow.myStar = Build.Sprite(lBonus, "Star", "GAME_Star").gameObject;
		lDontShow.myLabel = Build.Label(lBonus, "Label", "Log in and get 5 hearts");
		SettingsController lController = lLogInRow.AddComponent<SettingsController>();
		lController.myLoginButton = lLogIn;
		lController.myLogOutButton = lLogOut;
		lController.myUserID = Build.Label(lLogInRow, "UserID", "");
		// The version label is parented to the screen, not to the row, and moved below all rows to
		// y -230.
		lController.myGameVersion = Build.Label(aScreen, "GameVersion", "v4.1.7.04");
		lController.myGameVersion.transform.localPosition = new Vector3(0f, -230f, 0f);
		// The log-out confirmation starts inactive under the log-in row.
		lController.myPopUp = Build.Inactive("LogOutPopUp", lLogInRow);

		// The check button gets null for its sprite name. Its visible state is the On or Off child
		// it is given next, and the choice is saved under "Push_Notifications".
		CheckButton lCheck = Build.Button(aScreen, "NotificationsButton", null, new Vector3(0f, -160f, 0f)).AddComponent<CheckButton>();
		lCheck.myPlayerPrefKey = "Push_Notifications";
		lCheck.myActive = Build.Sprite(lCheck.gameObject, "On", "OPTIONS_Check_On").gameObject;
		lCheck.myDeactive = Build.Sprite(lCheck.gameObject, "Off", "OPTIONS_Check_Off").gameObject;

		// The info pop-up (beside the screen, so that showing the screen does not show it), and an info button on each row.
		ScaleScreen lInfoScreen = InnerPopUp(aScreen.transform.parent.gameObject, "SettingsPopup");
		// The info pop-up and its close button both receive the same three rows.
		SettingsPopup lInfo = lInfoScreen.gameObject.AddComponent<SettingsPopup>();
		lInfo.myDesc = Build.Label(lInfoScreen.gameObject, "Desc", "");
		lInfo.myGameObjectMusic = lMusicRow;
		lInfo.myGameObjectRestore = lRestoreRow;
		lInfo.myGameObjectLogIn = lLogInRow;
		SettingsPopupCloseButton lInfoClose = Build.Button(lInfoScreen.gameObject, "InfoCloseButton", "POPUP_Button_Close", new Vector3(120f, 60f, 0f)).AddComponent<SettingsPopupCloseButton>();
		lInfoClose.myScaleScreen = lInfoScreen;
		lInfoClose.myGameObjectMusic = lMusicRow;
		lInfoClose.myGameObjectRestore = lRestoreRow;
		lInfoClose.myGameObjectLogIn = lLogInRow;
		// The three info buttons share one SettingsPopup and differ only in the description they
		// pass.
		InfoButton(lMusicRow, "MusicInfo", "Turn the music or the sound effects off and on.", lInfo);
		InfoButton(lRestoreRow, "RestoreInfo", "Get back the purchases made on another device.", lInfo);
		InfoButton(lLogInRow, "LogInInfo", "Log in to play with your friends and share hearts.", lInfo);

		// The offer wall's button (SettingMenu hides it when the menu starts; the screen shows it with itself).
		ourShowAwall = Build.Button(aScreen, "ShowAwall", "SETTINGS_Awall", new Vector3(-200f, -160f, 0f));
		ourShowAwall.AddComponent<ShowAwallSetting>();
	}

	/// <summary>
	/// Adds an info button at x 200 on a row, carrying its description text and the shared pop-up
	/// to fill.
	/// </summary>
	static void InfoButton(GameObject aRow, string aName, string aDescription, SettingsPopup aPopUp)
	{
		InfoButtonOption lInfo = Build.Button(aRow, aName, "OPTIONS_Info", new Vector3(200f, 0f, 0f)).AddComponent<InfoButtonOption>();
		lInfo.myDescription = aDescription;
		lInfo.mySettingsPopup = aPopUp;
	}

	// The heart-request inbox: saved active, FacebookRequestManager makes its rows and switches it off at load.
	public static void BuildRequests(GameObject aScreen)
	{
		Build.Label(aScreen, "NoRequests", "No requests");
		GameObject lPanel = Build.Object("DragPanel", aScreen);
		// The drag panel for request rows and the drag camera with its BoxCollider are separate
		// children of the screen, and both are handed to the manager.
		lPanel.AddComponent<UIDraggablePanel>();
		GameObject lCamera = Build.Object("DragCamera", aScreen);
		lCamera.AddComponent<UIDraggableCamera>();
		lCamera.AddComponent<BoxCollider>();

		// The only entry built here, at y 80 inside the drag panel. It is passed as
		// myRequestObject.
		GameObject lEntry = Build.Object("RequestEntry", lPanel, new Vector3(0f, 80f, 0f));
		Build.Label(lEntry, "NameLabel", "");
		Build.Child<UITexture>(lEntry, "ProfilePicture");
		GameObject lAccept = Build.Button(lEntry, "AcceptSendButton", "FB_Button_Accept");
		// The accept-and-send button gets the "Anim_AcceptSend" animation.
		Build.Animation(lAccept, 1f, "Anim_AcceptSend");
		Build.Label(lAccept, "ButtonTitle", "Accept and send");
		Build.Button(lEntry, "CloseButton", "POPUP_Button_Close");

		// Send and ask sit at x -100 and 100 and open the prefilled send-heart and ask-for-hearts
		// selectors.
		GUI_PM_Friend_Select_Button lSend = Build.Button(aScreen, "SendHeartsButton", "FB_Button_SendHeart", new Vector3(-100f, -200f, 0f)).AddComponent<GUI_PM_Friend_Select_Button>();
		lSend.myScreenToShow = PopUpScreens.PUS_PREFILLED_SEND_HEART_SCREEN;
		GUI_PM_Friend_Select_Button lAsk = Build.Button(aScreen, "AskHeartsButton", "FB_Button_AskHeart", new Vector3(100f, -200f, 0f)).AddComponent<GUI_PM_Friend_Select_Button>();
		lAsk.myScreenToShow = PopUpScreens.PUS_PREFILLED_ASK_FOR_HEARTS_SCREEN;

		FacebookRequestManager lManager = aScreen.AddComponent<FacebookRequestManager>();
		lManager.myDragablePanel = lPanel;
		lManager.myRequestObject = lEntry;
		lManager.myDragableCamera = lCamera.transform;
		lManager.myCameraCollider = lCamera.GetComponent<BoxCollider>();
		// Forces the screen active regardless of its state on entry, so the manager's start-up
		// code runs.
		aScreen.SetActive(true);
	}

	// A friend selector (invite, send or ask for hearts): saved active, its Start switches it off at load.
	public static void BuildFriendSelector(GameObject aScreen, Facebook_RequestType aType)
	{
		GameObject lPanel = Build.Object("DragPanel", aScreen);
		lPanel.AddComponent<UIDraggablePanel>();
		GameObject lFriend = Build.Object("FriendEntry", aScreen, new Vector3(-150f, 100f, 0f));
		Build.Label(lFriend, "NameLabel", "");
		UICheckbox lCheckbox = Build.Button(lFriend, "Checkbox", "FB_Checkbox").AddComponent<UICheckbox>();
		// Friends start unchecked, so nothing is selected before the player picks.
		lCheckbox.startsChecked = false;

		FacebookFriendsPrefilledSelector lSelector = aScreen.AddComponent<FacebookFriendsPrefilledSelector>();
		lSelector.myRequestType = aType;
		lSelector.myDragablePanel = lPanel;
		lSelector.myFriendObject = lFriend;

		GameObject lButton = Build.Button(aScreen, "SendButton", "FB_Button_Send", new Vector3(0f, -200f, 0f));
		// Only the invite selector gets the friend-count check and its own NeedMoreFriends pop-up.
		// The other types send a PM message instead.
		if (aType == Facebook_RequestType.FACEBOOK_REQUEST_INVITE)
		{
			FacebookCheckHalfFriendButton lCheck = lButton.AddComponent<FacebookCheckHalfFriendButton>();
			lCheck.myFacebookFriendsPrefilledSelector = lSelector;
			// The inner pop-up is built under the selector, so its camera is found by walking up
			// from aScreen.
			lCheck.myScaleScreen = InnerPopUp(aScreen, "NeedMoreFriends");
			lCheck.myDesc = Build.Label(lCheck.myScaleScreen.gameObject, "Desc", "");
		}
		else
		{
			// FBRQT_SEND sends PM_FACEBOOK_SEND_HEART_TO_FRIENDS. Any other non-invite type, such
			// as asking, sends PM_FACEBOOK_ASK_FOR_HEARTS_FROM_FRIENDS.
			lButton.AddComponent<GUI_PM_Button_Real>().myEventMessage = aType == Facebook_RequestType.FBRQT_SEND ? PMMessageType.PM_FACEBOOK_SEND_HEART_TO_FRIENDS : PMMessageType.PM_FACEBOOK_ASK_FOR_HEARTS_FROM_FRIENDS;
		}
		aScreen.SetActive(true);
	}

	// The sync message: a spinner while syncing, then a header and a text, OK or Retry.
	public static void BuildSyncMessage(GameObject aScreen)
	{
		// Stores the manager in the shared field that BuildSyncBanner later reads.
		ourSyncMessages = aScreen.AddComponent<FacebookSyncMessageManager>();
		GameObject lStart = Build.Object("SyncStart", aScreen);
		Build.Label(lStart, "Label", "Synchronizing with Facebook...");
		ourSyncMessages.myActivateOnSyncStart = lStart;
		ourSyncMessages.myActivateOnSyncComplete = Build.Sprite(aScreen, "SyncComplete", "FB_Sync_Complete").gameObject;
		ourSyncMessages.mySyncIcon = Build.Sprite(aScreen, "SyncIcon", "FB_Sync_Icon").gameObject;
		ourSyncMessages.mySyncWorking = Build.Sprite(aScreen, "SyncWorking", "FB_Sync_Working").gameObject;
		ourSyncMessages.mySyncCompleteHeaderLabel = Build.Label(aScreen, "Header", "");
		ourSyncMessages.mySyncCompleteInfoLabel = Build.Label(aScreen, "Info", "");
		// Only the info label is moved, 60 below the header, which keeps the builder's default
		// position.
		ourSyncMessages.mySyncCompleteInfoLabel.transform.localPosition = new Vector3(0f, -60f, 0f);
		ourSyncMessages.mySyncSuccessHeader = "Synchronized";
		ourSyncMessages.mySyncSuccessMessage = "Your progress and your friends are up to date.";
		ourSyncMessages.mySyncFailedHeader = "Sync failed";
		ourSyncMessages.mySyncFailedMessage = "We could not synchronize with Facebook.";
		// OK and Retry share (0, -150). OK hides the pop-up and Retry sends
		// PM_FACEBOOK_FULL_SYNC_WITH_SERVERS.
		ourSyncMessages.myOkButton = Build.Button(aScreen, "OkButton", "POPUP_Button_Ok", new Vector3(0f, -150f, 0f));
		ourSyncMessages.myOkButton.AddComponent<HidePopup_Real>();
		ourSyncMessages.myFacebookRetryButton = Build.Button(aScreen, "RetryButton", "POPUP_Button_Retry", new Vector3(0f, -150f, 0f));
		ourSyncMessages.myFacebookRetryButton.AddComponent<GUI_PM_Button_Real>().myEventMessage = PMMessageType.PM_FACEBOOK_FULL_SYNC_WITH_SERVERS;
	}

	// The login pop-up of the title: Sina and Tencent tabs for login, ranking, invites and heart requests.
	public static void BuildLogin(GameObject aScreen)
	{
		GameObject lLogin = Build.Object("Login", aScreen, new Vector3(0f, 80f, 0f));
		// Each of the four rows follows one layout: Sina tab at x -200, Tencent tab at -80, and
		// any login buttons at 150. The rows sit at y 80, 0, -80 and -160.
		GameObject lSinaTab = Tab(lLogin, "SinaTab", "LOGIN_Tab_Sina", new Vector3(-200f, 0f, 0f));
		GameObject lTencentTab = Tab(lLogin, "TencentTab", "LOGIN_Tab_Tencent", new Vector3(-80f, 0f, 0f));
		GameObject lSinaLogin = Build.Button(lLogin, "SinaLoginButton", "LOGIN_Button_Sina", new Vector3(150f, 0f, 0f));
		lSinaLogin.AddComponent<SinaLogin>();
		// Both login buttons share one spot.
		GameObject lTencentLogin = Build.Button(lLogin, "TencentLoginButton", "LOGIN_Button_Tencent", new Vector3(150f, 0f, 0f));
		lTencentLogin.AddComponent<TencentLogin>();
		ShowSinaUser lSina = lSinaTab.AddComponent<ShowSinaUser>();
		ShowTencentUser lTencent = lTencentTab.AddComponent<ShowTencentUser>();
		// The chained assignments give the Sina and Tencent components identical references to
		// both tabs and both login buttons.
		lSina.buttonSinaTop = lTencent.buttonSinaTop = lSinaTab;
		lSina.buttonTencentTop = lTencent.buttonTencentTop = lTencentTab;
		lSina.btSinaLogin = lTencent.btSinaLogin = lSinaLogin;
		lSina.btTencentLogin = lTencent.btTencentLogin = lTencentLogin;
		ShowUserLogin lUser = lLogin.AddComponent<ShowUserLogin>();
		lUser.buttonSina = lSinaTab;
		lUser.btSinaLogin = lSinaLogin;
		lUser.btTencentLogin = lTencentLogin;
		// bDefaultLogin is set only on the login row's ShowUserLogin.
		lUser.bDefaultLogin = true;

		GameObject lRanking = Build.Object("Ranking", aScreen, new Vector3(0f, 0f, 0f));
		GameObject lSinaRankingTab = Tab(lRanking, "SinaRankingTab", "RANKING_Tab_Sina", new Vector3(-200f, 0f, 0f));
		GameObject lTencentRankingTab = Tab(lRanking, "TencentRankingTab", "RANKING_Tab_Tencent", new Vector3(-80f, 0f, 0f));
		GameObject lSinaRankingLogin = Build.Button(lRanking, "SinaRankingLogin", "LOGIN_Button_Sina", new Vector3(150f, 0f, 0f));
		lSinaRankingLogin.AddComponent<SinaLoginRangking>();
		GameObject lTencentRankingLogin = Build.Button(lRanking, "TencentRankingLogin", "LOGIN_Button_Tencent", new Vector3(150f, 0f, 0f));
		lTencentRankingLogin.AddComponent<TencentLoginRangking>();
		SinaRanking lSinaRanking = lSinaRankingTab.AddComponent<SinaRanking>();
		TencentRanking lTencentRanking = lTencentRankingTab.AddComponent<TencentRanking>();
		// The ranking components get the ranking row's own tabs and login buttons, not the ones
		// from the login row.
		lSinaRanking.buttionSinaRanking = lTencentRanking.buttionSinaRanking = lSinaRankingTab;
		lSinaRanking.buttionTencentRanking = lTencentRanking.buttionTencentRanking = lTencentRankingTab;
		lSinaRanking.buttionSinaLoggedOut = lTencentRanking.buttionSinaLoggedOut = lSinaRankingLogin;
		lSinaRanking.buttionTencentLoggedOut = lTencentRanking.buttionTencentLoggedOut = lTencentRankingLogin;

		GameObject lInvite = Build.Object("Invite", aScreen, new Vector3(0f, -80f, 0f));
		GameObject lSinaInviteTab = Tab(lInvite, "SinaInviteTab", "INVITE_Tab_Sina", new Vector3(-200f, 0f, 0f));
		GameObject lTencentInviteTab = Tab(lInvite, "TencentInviteTab", "INVITE_Tab_Tencent", new Vector3(-80f, 0f, 0f));
		SinaInviteFriends lSinaInvite = lSinaInviteTab.AddComponent<SinaInviteFriends>();
		TencentInviteFriends lTencentInvite = lTencentInviteTab.AddComponent<TencentInviteFriends>();
		// The invite and request rows have tabs only, with no login buttons, and each pair of
		// components shares both tabs.
		lSinaInvite.ButtonSinaFriendsInvite = lTencentInvite.ButtonSinaFriendsInvite = lSinaInviteTab;
		lSinaInvite.ButtonTencentFriendsInvite = lTencentInvite.ButtonTencentFriendsInvite = lTencentInviteTab;

		GameObject lRequest = Build.Object("RequestHearts", aScreen, new Vector3(0f, -160f, 0f));
		GameObject lSinaRequestTab = Tab(lRequest, "SinaRequestTab", "REQUEST_Tab_Sina", new Vector3(-200f, 0f, 0f));
		GameObject lTencentRequestTab = Tab(lRequest, "TencentRequestTab", "REQUEST_Tab_Tencent", new Vector3(-80f, 0f, 0f));
		SinaFriendsRequestHeart lSinaRequest = lSinaRequestTab.AddComponent<SinaFriendsRequestHeart>();
		TencentFriendsRequestHeart lTencentRequest = lTencentRequestTab.AddComponent<TencentFriendsRequestHeart>();
		lSinaRequest.ButtonSinaFriendsRequest = lTencentRequest.ButtonSinaFriendsRequest = lSinaRequestTab;
		lSinaRequest.ButtonTencentFriendsRequest = lTencentRequest.ButtonTencentFriendsRequest = lTencentRequestTab;
	}

	// The offer wall, opened from the options: one button per ad network (AwallType 0-6) and three that leave it. It
	// slides in from below (MoveScreen); saved active so that its scripts wake, then its DisableOnAwake switches it off.
	static AwallPopUp BuildAwall(GameObject aPopUps)
	{
		GameObject lWall = Build.Object("AwallPopUp", aPopUps);
		Build.SlicedSprite(lWall, "Background", "POPUP_Background_Small");
		// The slide-in uses MoveScreen, not ScaleScreen. Its camera comes from the pop-up parent,
		// since the wall is built directly under it.
		MoveScreen lScreen = lWall.AddComponent<MoveScreen>();
		lScreen.myCamera = CameraOf(aPopUps);
		// The close button's myScaleScreen field receives the MoveScreen.
		Build.Button(lWall, "AwallColseButton", "POPUP_Button_Close", new Vector3(200f, 150f, 0f)).AddComponent<AwallColseButton>().myScaleScreen = lScreen;
		// Seven network buttons at x = (i - 3) * 110, from -330 to 330. For example, i = 3 gives
		// "Awall3" at x 0 with sprite "AWALL_Network3" and (AwallType)3.
		for (int i = 0; i < 7; i++)
		{
			Build.Button(lWall, "Awall" + i, "AWALL_Network" + i, new Vector3((i - 3) * 110f, 40f, 0f)).AddComponent<ShowAwall>().myAwallType = (AwallType)i;
		}
		// Both heart buttons are given the wall object itself.
		Build.Button(lWall, "ShowHeartButton", "AWALL_Hearts", new Vector3(-100f, -120f, 0f)).AddComponent<GUI_PM_Show_Heart>().myAwall = lWall;
		Build.Button(lWall, "HideHeartButton", "AWALL_NoThanks", new Vector3(100f, -120f, 0f)).AddComponent<GUI_PM_Hide_Heart>().myAwall = lWall;
		// AwallPopUp and DisableOnAwake are added after all children exist, and the AwallPopUp is
		// returned for BuildMain to hand on.
		AwallPopUp lPopUp = lWall.AddComponent<AwallPopUp>();
		lWall.AddComponent<DisableOnAwake>();
		return lPopUp;
	}

	// The amulet sale: the saved percentage, title and description, and a button to the amulet shop.
	public static void BuildSale(GameObject aScreen)
	{
		// The three labels start empty. The sale component receives all three.
		AmuletSalePresentation lSale = aScreen.AddComponent<AmuletSalePresentation>();
		lSale.myProcentLabel = Build.Label(aScreen, "Procent", "");
		lSale.myTitleLabel = Build.Label(aScreen, "SaleTitle", "");
		lSale.myDescLabel = Build.Label(aScreen, "SaleDescription", "");
		// The buy button uses the same SalePresentationButton as the title's sale banner.
		Build.Button(aScreen, "SaleBuyButton", "POPUP_Button_Buy", new Vector3(0f, -150f, 0f)).AddComponent<SalePresentationButton>();
	}
}
