// Host (example/): the pause and suspend objects and the screen-fitting helpers, added to the scenes that hold them:
// GUI_Main (the long-suspend watcher, the tap blocker, the top bar's anchor that is switched off, the pause panel's way out
// of a stage transition), the world scenes (a map button), the map's background camera, each level's camera and
// scenery, InGameGui's pause button corner and the power-up blast effects. Inspector values for the iPhone 5 and iPad.
// Also the achievement banner's root, the last-chance clock, the key tip's close button
// and the end-of-level characters' jump.
using System.Collections.Generic;
using UnityEngine;

public static class MenuScenes
{
	public static void BuildMain(GameObject aRoot, GameObject aAnchor)
	{
		Build.Object("ToMapAfterLongSuspend", aRoot).AddComponent<ToMapAfterLongSuspend>();

		// In front of every widget; WorldMenuManager and TopBarMenuManager switch it on while their menus move.
		GameObject lBlocker = Build.Object("ClickCollision", aAnchor, new Vector3(0f, 0f, -300f));
		Build.Collider(lBlocker, new Vector3(960f, 640f, 1f)).enabled = false;
		lBlocker.AddComponent<ClickCollision>();

		Build.Find(aAnchor, "TopBar/TopBarMenu/Bar").AddComponent<TurnOffGUIAnchor>();
		// Leaving a paused level for the level select stops a stage change that had started.
		Build.Find(aAnchor, "WorldMenu/Menu/InGameLevelSelectButton").AddComponent<GUI_Button_AbortStageTransition>();

		// The achievement banner is a GUI root of its own, with its camera, scaled for the iPhone 5.
		Build.Find(aRoot, "AchievementPopUp").AddComponent<NewRoot>();

		// The last-chance clock shakes while the game stands still (time scale 0) behind the pop-up.
		GameObject lClock = Build.Find(aAnchor, "PopUpManager/PUS_LOOSE_INAPP/CountDown");
		AnimationClip lShake = Build.Clip("CountDown_Shake", 0.5f);
		lShake.SetCurve("", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.125f, 6f), new Keyframe(0.375f, -6f), new Keyframe(0.5f, 0f)));
		Build.AddClip(lClock, lShake);
		lClock.AddComponent<AnimationIgnoreScale>();
	}

	// A character jumps in from below the screen to its place (an event of its start clip).
	public static void JumpIn(CharacterAnimationEnd aCharacter)
	{
		Vector3 lPlace = aCharacter.transform.localPosition;
		aCharacter.gameObject.AddComponent<PositionList>().myPositions = Build.List(lPlace + new Vector3(0f, -400f, 0f), lPlace);
		Build.Event(aCharacter.myStart[0], 0f, "SetPositionByIndex", 0);
		Build.Event(aCharacter.myStart[0], 0.3f, "SetPositionByIndex", 1);
	}

	// A button of the world's level select that goes back to the map.
	public static void BuildWorld(GameObject aSelect)
	{
		GameObject lMap = Build.Button(aSelect, "MapButton", "MENU_Button_Map", new Vector3(-400f, 300f, 0f));
		lMap.AddComponent<MenuButton>().myMessageType = PMMessageType.PM_GO_TO_MAP;
	}

	public static void FitMap(GameObject aRoot)
	{
		Build.Find(aRoot, "Camera_Background").AddComponent<CameraFOVChangerBackground>();
	}

	// The level's camera leaves the level root for its place in front of the board; the scenery is batched.
	public static void FitLevel(GameObject aRoot)
	{
		GameObject lCamera = Build.Find(aRoot, "Main Camera");
		lCamera.AddComponent<CameraFOVChanger>();
		lCamera.AddComponent<LevelCameraRemoveFromParent>();
		lCamera.AddComponent<LevelCameraPosition>();
		Build.Find(aRoot, "Scenery").AddComponent<StaticRuntime>();
	}

	// The pause button's corner moves out on the wider iPhone 5 screen.
	public static void FitInGameGui(GameObject aAnchor)
	{
		Build.Find(aAnchor, "PauseRoot").AddComponent<SetPosOnIphone5>().myPosition = new Vector3(-508f, -290f, 0f);

		// The key tip can be closed before it leaves by itself.
		GameObject lTip = Build.Find(aAnchor, "KeyTip/KeyTipScreen");
		CloseScreen lClose = Build.Button(lTip, "CloseButton", "POPUP_Button_Close", new Vector3(200f, 40f, 0f)).AddComponent<CloseScreen>();
		lClose.myScreen = lTip;
		lClose.myMessageType = PMMessageType.PM_PLAY_SOUND;
		lClose.ID = (int)AudioType.AT_NOTIFICATION;
	}

	public static void FitEffects(List<GameObject> someSystems)
	{
		foreach (GameObject lSystem in someSystems)
		{
			if (lSystem.name == "Particle_BombBlast" || lSystem.name == "Particle_ExplosiveBlast")
			{
				PowetUpEffectScale lScale = lSystem.AddComponent<PowetUpEffectScale>();
				lScale.myIphone5Scale = new Vector3(1.18f, 1.18f, 1.18f);
				lScale.myIpadScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}
}
