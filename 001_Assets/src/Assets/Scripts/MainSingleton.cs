/*
 * Holds the scene's shared state: manager references, the current win-condition mode, shop and UI
 * flags, and a level dictionary. It is created on first use by either GetInstance or Create. It is
 * a plain class rather than a component, so it holds references but does nothing itself. Every
 * manager property returns null until something assigns it; in the shown code, GameStartup.Awake
 * does that assignment.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainSingleton
	{
	private static MainSingleton myInstance;

	public WIN_CONDITION_MODE myCurrentWincondition { get; set; }
	
	//manager references
	private FeverBar				myFeverBar;
	private ShapeContainer 			myShapeContainer;
	private ShapeManager 			myShapeManager;
	private WinCondition			myWinCondition;
	private PowerUpManager			myPowerUpManager;
	private ParticleSystemFactory	myParticleSystemFactory;
	private AwesomeManager 			myAwesomeManager;
	private ChainManager 			myChainManager;
	private ShapeTransitionManager	myShapeTransitionManager;

	Dictionary<string, string> myFlurryLevelDictionary;

	private MainSingleton()
		{
		// The dictionary starts with two entries, both set to the placeholder "NO VAL". Later code
		// is expected to overwrite these values rather than add the keys, because Add on an
		// existing key throws.
		myFlurryLevelDictionary = new Dictionary<string, string>(6);
		myFlurryLevelDictionary.Add("NrOfStars", "NO VAL");
		myFlurryLevelDictionary.Add("LevelComplete", "NO VAL");

		// Starts in WC_NONE, so mode checks such as GameShape's score particle stay off until a
		// mode is set.
		myCurrentWincondition = WIN_CONDITION_MODE.WC_NONE;
		}
	
	public static MainSingleton GetInstance()
		{
		if(myInstance == null)
			{
			myInstance = new MainSingleton();
			}
		
		return myInstance;
		}
	
	public static void Create()
		{
		// Calling this more than once leaves the existing instance and its references as they
		// were.
		if(myInstance == null)
			{
			myInstance = new MainSingleton();
			}
		}

	public Dictionary<string, string> FlurryLevelDictionary 
		{
		get {return myFlurryLevelDictionary;}
		}

	//------------------------------------------------
	//MANAGER GETTERS AND SETTERS-------------------
	public ShapeContainer ShapeContainer 
		{
		set{myShapeContainer = value;}
		get{return myShapeContainer;}
		}

	public ShapeManager ShapeManager
		{
		set{myShapeManager = value;}
		get{return myShapeManager;}
		}

	public WinCondition WinCondition
		{
		set{myWinCondition = value;}
		get{return myWinCondition;}
		}

	public PowerUpManager PowerUpManager
		{
		set{myPowerUpManager = value;}
		get{return myPowerUpManager;}
		}

	public ParticleSystemFactory ParticleSystemFactory
		{
		set{myParticleSystemFactory = value;}
		get{return myParticleSystemFactory;}
		}

	public AwesomeManager AwesomeManager
		{
		set{myAwesomeManager = value;}
		get{return myAwesomeManager;}
		}

	public ChainManager ChainManager
		{
		set{myChainManager = value;}
		get{return myChainManager;}
		}

	public ShapeTransitionManager ShapeTransitionManager
		{
		set{myShapeTransitionManager = value;}
		get{return myShapeTransitionManager;}
		}

	public FeverBar FeverBar
		{
		set{myFeverBar = value;}
		get{return myFeverBar;}
		}

	public FeverController FeverController { get; set; }
	// Has the user bought a A-bomb in the shop
	public bool myHasBoughtAbomb { get; set; }

	public bool IsShowingTryAgain { get; set; }

	public bool IsUseAbombWon { get; set; }

	public bool IsShowHugeHrart { get; set; }
	}
