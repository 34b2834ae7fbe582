/*
 * Holds the game's shared state in static fields: player identity, level progress, per-level
 * scores, weapon and bomb settings, and each level's wave layout. InitialiseGame posts the device
 * once through ConnectorUtils and builds the LevelDetails table, so it must run before
 * GetLevelDetails. LoadGameDetails reads everything from PlayerPrefs and SaveGameDetails writes it
 * back, each handling completion flags and scores through private helpers. CurrentLevel and
 * GetLevelScore(int) count levels from 1, but the arrays are zero-based, so most lookups subtract
 * one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
public sealed class GameUtils
{
	private static Guid uniqueIdentifier;
	private static string playerName;
	private static string playerEmail;
	private static int playerId;
	private static string leaderBoardURL;
	private static ConnectorUtils connUtils;
	/// <summary>
	/// Besides logging, this gates whether PurchaseHistory is saved and loaded and whether
	/// ResetGameDetails clears anything, so turning it on changes stored data, not just output.
	/// </summary>
	private static bool debug = false;
	private static bool playerDetailsPosted = false;
	private static int gameId =1;
	private static bool gameCompleted = false;
	public static bool fullVersion = true; 
	public static bool level2Completed = false; 

	
	private static int currentRank = 0;
	
	// Waves
	public const int WAVE = 0;
	public const int WEAPON = 1;
	public const int ASTEROID_MASSIVE = 2;
	public const int BOSS = 3;
	public const int LEFTSQUADRON = 4;
	public const int RIGHTSQUADRON = 5;
	public const int MIDDLESQUADRON = 6;
	
	
	/// <summary>
	/// One slot per level, at the level number minus one; SaveScores and LoadScores map slot 0 to
	/// key Level1Score through slot 8 to Level9Score.
	/// </summary>
	private static int[] LevelScores = new int[9];
	/// <summary>
	/// Running total for the level being played; nothing in this class resets it, so it carries
	/// over until CurrentLevelScore is assigned.
	/// </summary>
	private static int currentLevelScore = 0;
	private static int enemyScoreValue = 500;
	private static int asteroidScoreValue = 200;
	private static int enemyBossScoreValue = 1000;
	
	private static string levelsPackId = "YOUR_LEVELS_PACK_ID";
	private static string weaponsPackId = "YOUR_WEAPONS_PACK_ID";
	private static string bombsPackId = "YOUR_BOMBS_PACK_ID";
	
	private static string purchaseHistory = string.Empty;
	
	public GameUtils ()
	{
	
	}

	public static void InitialiseGame()
	{
		
		connUtils = new ConnectorUtils();
		
		// The DeviceInfoPosted flag is set only after PostDevice returns, so a thrown exception
		// leaves it at 0 and the post is tried again on the next InitialiseGame call.
		int posted = PlayerPrefs.GetInt("DeviceInfoPosted", 0);
		if (posted == 0)
		{
			// The player id from PostDevice stays in memory until SaveGameDetails stores it;
			// calling LoadGameDetails before that replaces it with the stored PlayerId, or 0 when
			// none is stored.
			try
			{
				// Post Device Immediately................
				playerId = connUtils.PostDevice();
				
				if (debug)
					Debug.Log ("Posted Device, Player ID was: " + playerId);
				
				// Flag device as posted.
				PlayerPrefs.SetInt("DeviceInfoPosted",1);
			}
			catch (Exception ex)
			{
				// The exception is swallowed, and playerId keeps its earlier value.
				if (debug)
					Debug.Log ("Exception Posting Device: "+ ex.Message);
			}
			
		}
		
		// INITIALISE GAME UTILS thingies.............
		if (debug)
			Debug.Log ("Setting Up GameUtils Object.");
		
		// HASHTABLE OF WAVES FOR EACH LEVEL..................
		LevelDetails = new Hashtable();
		
		// Keys are boxed ints 0 to 8, so GetLevelDetails(0) returns level 1's waves; LevelDetails
		// is a new Hashtable on each call, so calling InitialiseGame again does not hit Add's
		// duplicate-key exception.
		LevelDetails.Add(0,Level1WaveDetails);
		LevelDetails.Add(1,Level2WaveDetails);
		LevelDetails.Add(2,Level3WaveDetails);
		LevelDetails.Add(3,Level4WaveDetails);
		LevelDetails.Add(4,Level5WaveDetails);
		LevelDetails.Add(5,Level6WaveDetails);
		LevelDetails.Add(6,Level7WaveDetails);
		LevelDetails.Add(7,Level8WaveDetails);
		LevelDetails.Add(8,Level9WaveDetails);
		
	}
	
	public static string LevelsPackId {
		get {
			return levelsPackId;
		}
		
	}
	public static string WeaponsPackId {
		get {
			return weaponsPackId;
		}
		
	}
	
	public static string BombsPackId {
		get {
			return bombsPackId;
		}
		
	}
	
	public static string PurchaseHistory {
		get {
			return purchaseHistory;
		}
		set {
			purchaseHistory = value;
		}
	}
	
	
	public static int NumberOfBombs {
		get {
			return numberOfBombs;
		}
		set {
			if (debug)
				Debug.Log ("NUIMBER OF BOMBS UPDATED TO: "+value);
			numberOfBombs = value;
		}
	}
	
	
	
	// Player ID after posting device is unique
	public static int PlayerId {
		get {
			return playerId;
		}
		set {
			 playerId = value;
		}
	}
	
	
	// Check if we have posted the users details to the online system
	public static bool PlayerDetailsPosted {
		get {
			return playerDetailsPosted;
		}
		set {
			playerDetailsPosted = value;
		}
	}
	
	
	// Current player on-line rank
	public static int CurrentRank {
		get {
			return currentRank;
		}
		set {
			currentRank = value;
		}
	}
	
	
	// GUID used to uniquely identify this android device
	public static Guid UniqueIdentifier {
		get {
			return uniqueIdentifier;
		}
		set {
			uniqueIdentifier = value;
		}
	}
		
	public static string LeaderBoardURL {
		get {
			return leaderBoardURL;
		}
	}
	
	public static int GameId {
		get {
			return gameId;
		}
	}
	
	public static string PlayerName {
		get {
			return playerName;
		}
		set {
			playerName = value;
		}
		
	}
	
	public static string PlayerEmail {
		get {
			return playerEmail;
		}
		set {
			playerEmail = value;
		}
		
	}
	
	
	public static bool GameCompleted {
		get {
			return gameCompleted;
		}
		set {
			gameCompleted = value;
		}
	}
	
	/// <summary>
	/// Writes each field to PlayerPrefs, booleans as their ToString text "True" or "False", then
	/// the completion flags and nine scores, under the same keys LoadGameDetails reads.
	/// </summary>
	public static void SaveGameDetails()
	{
		if (debug)
		{
			Debug.Log ("---------------- Saving Game Details --------------");	
			Debug.Log ("UniqueIdentifier : " + uniqueIdentifier);
			Debug.Log ("Player Name : " + playerName);
			Debug.Log ("Player Email : " + playerEmail);
			Debug.Log ("Player Id : " + playerId);
			Debug.Log ("Player Details Posted : " + playerDetailsPosted);
			Debug.Log ("CurrentLevel : " + CurrentLevel);
			Debug.Log ("WeaponLevel : " + weaponLevelEnabled);
			Debug.Log ("GameCompleted : " + GameCompleted);
			Debug.Log ("FullVersion : " + fullVersion);
			
			Debug.Log ("NumberOfBombs : " + NumberOfBombs);
			Debug.Log ("SelectedWeapon : " + SelectedWeapon);
			Debug.Log ("LeaderBoardURL : " +LeaderBoardURL);
			Debug.Log ("PurchaseHistory : " + PurchaseHistory);
		}
		
		PlayerPrefs.SetString("UniqueIdentifier",uniqueIdentifier.ToString());
		PlayerPrefs.SetString("PlayerName",playerName);
		PlayerPrefs.SetString("PlayerEmail",playerEmail);
		PlayerPrefs.SetInt("PlayerId",playerId);
		PlayerPrefs.SetString("PlayerDetailsPosted",playerDetailsPosted.ToString());
		PlayerPrefs.SetInt("CurrentLevel",currentLevel);
		PlayerPrefs.SetInt("WeaponLevel",weaponLevelEnabled);
		PlayerPrefs.SetString("GameCompleted",GameCompleted.ToString());
		PlayerPrefs.SetString("FullVersion",fullVersion.ToString());
				
		PlayerPrefs.SetInt("NumberOfBombs",NumberOfBombs);
		PlayerPrefs.SetInt("SelectedWeapon",selectedWeapon);		
		// A fixed leaderboard address is written on every save; LoadGameDetails reads this key
		// into leaderBoardURL, which has no setter.
		PlayerPrefs.SetString("LeaderBoardURL","http://www.leaderboard.example/Home/Leaderboard");	
		
		// Purchase history reaches PlayerPrefs only while debug is on; otherwise it lasts only for
		// the session.
		if(debug)
			PlayerPrefs.SetString("PurchaseHistory",PurchaseHistory);
		
		SaveLevelCompletedStaus();	
		SaveScores();
	}
	
	/// <summary>
	/// Missing keys take the defaults given here: level 1, weapon level 0, no bombs, weapon 0,
	/// player id 0, not completed and full version.
	/// </summary>
	public static void LoadGameDetails()
	{
		// CURRENT LEVEL COMPLETED BY PLAYER
		currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		
		weaponLevelEnabled = PlayerPrefs.GetInt("WeaponLevel",0);
		// Goes through the NumberOfBombs setter, while the rest are assigned directly, so
		// weaponLevelEnabled skips the maxNumWeapons check in WeaponLevelEnabled.
		NumberOfBombs = PlayerPrefs.GetInt("NumberOfBombs",0);
		selectedWeapon = PlayerPrefs.GetInt("SelectedWeapon",0);
		playerId = PlayerPrefs.GetInt("PlayerId",0);
		
		// TryParse ignores case and sets the field to false when the text does not parse.
		Boolean.TryParse(PlayerPrefs.GetString("GameCompleted","False"),out gameCompleted);
		Boolean.TryParse(PlayerPrefs.GetString("FullVersion","True"),out fullVersion);
		Boolean.TryParse(PlayerPrefs.GetString("PlayerDetailsPosted","False"),out playerDetailsPosted);
	
		// GET OR GENERATE CURRENT UNIQUE GUID
		string storedUniqueIdentifier = PlayerPrefs.GetString("UniqueIdentifier",Guid.NewGuid().ToString());
		// The GetString default above is a freshly generated GUID, so a run with no stored key
		// gets a new identifier.
		if (debug)
			Debug.Log("LoadGameDetails GUID: " + storedUniqueIdentifier);
		
		if (storedUniqueIdentifier == "00000000-0000-0000-0000-000000000000")
		{
			UniqueIdentifier = Guid.NewGuid();
			if(debug)
				Debug.Log ("Assigning new GUID: " + UniqueIdentifier);
		}
		else
		{
			// A stored string the Guid constructor rejects is replaced by a new GUID, which
			// persists only once SaveGameDetails runs.
			try
			{
				UniqueIdentifier = new Guid(storedUniqueIdentifier);
			}
			catch
			{
				UniqueIdentifier = Guid.NewGuid(); 	
			}
		}
		
		leaderBoardURL = PlayerPrefs.GetString("LeaderBoardURL","http://www.leaderboard.example/Home/Leaderboard");
		
		if(debug)
			PurchaseHistory = PlayerPrefs.GetString("PurchaseHistory",string.Empty);
		
		playerName = PlayerPrefs.GetString("PlayerName",string.Empty);
		playerEmail = PlayerPrefs.GetString("PlayerEmail",string.Empty);
		
		
		// LOAD LEVEL PROGRESS AND SCORES
		LoadLevelCompletedStaus();
		LoadScores();
		
		if (debug)
		{
			Debug.Log ("---------------- Loaded Game Details --------------");	
			Debug.Log ("Unique Identifier : " + uniqueIdentifier);
			Debug.Log ("Player Name : " + playerName);
			Debug.Log ("Player Email : " + playerEmail);
			Debug.Log ("Player Id : " + playerId);
			Debug.Log ("CurrentLevel : " + CurrentLevel);
			Debug.Log ("WeaponLevel : " + weaponLevelEnabled);
			Debug.Log ("GameCompleted : " + GameCompleted);
			Debug.Log ("FullVersion : " + fullVersion);
			
			Debug.Log ("NumberOfBombs : " + NumberOfBombs);
			Debug.Log ("SelectedWeapon : " + SelectedWeapon);
			Debug.Log ("LeaderBoardURL : " +LeaderBoardURL);
			Debug.Log ("PurchaseHistory : " + PurchaseHistory);
		}
	}
	
	
	
	// Only clears stored data when debugging
	public static void ResetGameDetails()
	{
		// With debug off this does nothing; with it on, DeleteAll also removes DeviceInfoPosted,
		// so the next InitialiseGame posts the device again.
		if (debug)
		{
			PlayerPrefs.DeleteAll();
		}
	}
	
	private static string previousLevel = "Levels";
	// SCENE HISTORY
	public static string PreviousLevel {
		get {
			return previousLevel;
		}
		set {
			previousLevel = value;
		}
		
	}
	
	// Levels and stats
	private static Hashtable LevelDetails;
	
	/// <summary>
	/// Takes a zero-based level index and returns the array object held in the static field, so
	/// changing its elements changes that level's waves for the session; an index with no entry
	/// gives null, and a call before InitialiseGame throws NullReferenceException.
	/// </summary>
	public static int[] GetLevelDetails(int index)
	{
		return (int[])LevelDetails[index];
	}
	
	/// <summary>
	/// The score and completion arrays and their loops are fixed at 9 and do not change with this
	/// value.
	/// </summary>
	private static int maxLevels = 9;
	public static int MaxLevels {
		get {
			return maxLevels;
		}
		set {
			maxLevels = value;
		}
	}
	
	public const string LevelSplash = "Splash";
	public const string LevelMain = "Main";
	public const string LevelLevels = "Levels";
	public const string LevelAbout = "About";
	public const string LevelCompleted = "Completed";
	
	
	// Score for present / current level
	public static int CurrentLevelScore {
		get {
			return currentLevelScore;
		}
		set {
			currentLevelScore = value;
		}
	}
	
	// Store the current level of the PLAYER
	private static int currentLevel = 1;
	
	/// <summary>
	/// One-based; the score and completion methods index with currentLevel-1, so values outside 1
	/// to 9 throw IndexOutOfRangeException there.
	/// </summary>
	public static int CurrentLevel {
		get {
			return currentLevel;
		}
		set {
			currentLevel = value;
		}
	}
		
	public static void SetCurrentLevelCompleted()
	{
		levelCompletedStatus[currentLevel-1] = true;
	}
	
	/// <summary>
	/// Takes a zero-based index, unlike SetCurrentLevelCompleted, which converts the one-based
	/// currentLevel: level 1 is IsLevelCompleted(0).
	/// </summary>
	public static bool IsLevelCompleted(int level)
	{
		return levelCompletedStatus[level];
	}	
	
	private static bool[] levelCompletedStatus = new bool[9];
	
	/// <summary>
	/// Reads LevelCompleted_1 to LevelCompleted_9 into slots 0 to 8; a missing key falls back to
	/// "false", and the "True" or "False" text that SaveLevelCompletedStaus writes parses back.
	/// </summary>
	private static void LoadLevelCompletedStaus()
	{
		for(int i=1;i<=9;i++)
		{
			Boolean lvlStatus = false;
			Boolean.TryParse(PlayerPrefs.GetString("LevelCompleted_"+i,"false"),out lvlStatus);
			
			levelCompletedStatus[i-1] = lvlStatus;
		}
	}
	
	private static void SaveLevelCompletedStaus()
	{
		for(int i=1;i<=9;i++)
		{
			PlayerPrefs.SetString("LevelCompleted_"+i,""+levelCompletedStatus[i-1]);
		}
		
		PlayerPrefs.SetString("GameCompleted",GameCompleted.ToString());
	}
	
	public static string PrintLevelCompletedStaus()
	{
		string output = "LEVEL COMPLETED ARRAY: ";
		for(int i=1;i<=9;i++)
		{
			output += "levelCompletedStatus["+i+"] = " + levelCompletedStatus[i-1]+", ";				
		}
		
		return output;
	}

	private static bool dropTheBomb = false;	
	public static bool DropTheBomb {
		get {
			return dropTheBomb;
		}
		set {
			dropTheBomb = value;
		}
	}
	
	public static int EnemyScoreValue {
		get {
			return enemyScoreValue;
		}
	}
	
	public static int AsteroidScoreValue {
		get {
			return asteroidScoreValue;
		}
	}
	
	public static int EnemyBossScoreValue {
		get {
			return enemyBossScoreValue;
		}
	}
		
	// STORAGE FOR CURRENT LEVEL WAVE DETAILS
	private static int[] Level1WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,WEAPON,WAVE,WAVE,BOSS};
	/// <summary>
	/// Each of the nine level arrays holds one wave code per entry from the constants above, and
	/// every one ends with BOSS.
	/// </summary>
	private static int[] Level2WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,LEFTSQUADRON,WAVE,ASTEROID_MASSIVE,WAVE,WAVE,BOSS};
	private static int[] Level3WaveDetails = { WAVE,WAVE,WAVE,WEAPON,ASTEROID_MASSIVE,WAVE,MIDDLESQUADRON,WAVE,ASTEROID_MASSIVE,WAVE,WAVE,BOSS};
	private static int[] Level4WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,RIGHTSQUADRON,WAVE,ASTEROID_MASSIVE,WAVE,LEFTSQUADRON,WAVE,BOSS};	
	private static int[] Level5WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,ASTEROID_MASSIVE,WAVE,MIDDLESQUADRON,WEAPON,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,WAVE,WAVE,BOSS};
	private static int[] Level6WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,ASTEROID_MASSIVE,WAVE,WAVE,MIDDLESQUADRON,WEAPON,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,WAVE,LEFTSQUADRON,WAVE,WAVE,BOSS};
	private static int[] Level7WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,WAVE,WAVE,WEAPON,WAVE,WAVE,ASTEROID_MASSIVE,LEFTSQUADRON,WAVE,ASTEROID_MASSIVE,WAVE,RIGHTSQUADRON,WAVE,WAVE,BOSS}; 
	private static int[] Level8WaveDetails = { WAVE,WAVE,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,WAVE,WAVE,WAVE,ASTEROID_MASSIVE,MIDDLESQUADRON,WEAPON,WAVE,WAVE,ASTEROID_MASSIVE,LEFTSQUADRON,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,RIGHTSQUADRON,LEFTSQUADRON,WAVE,ASTEROID_MASSIVE,WAVE,BOSS}; 
	private static int[] Level9WaveDetails = { WAVE,WAVE,WAVE,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,LEFTSQUADRON,WAVE,WAVE,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,LEFTSQUADRON,WAVE,WAVE,WAVE,ASTEROID_MASSIVE,RIGHTSQUADRON,LEFTSQUADRON,WAVE,WAVE,ASTEROID_MASSIVE,WAVE,ASTEROID_MASSIVE,WAVE,WAVE,MIDDLESQUADRON,WAVE,WAVE,BOSS}; 
	
	// WEAPON STATE
	// Boomerang is 0, the starting SelectedWeapon; the others are the weapons window's 1 to 6.
	public enum Weapons { boomerang, normal, large, piercing, heatseeker, target_seeker, iSeek }

	/// <summary>
	/// The highest allowed weapon level, matching iSeek, the last Weapons value.
	/// </summary>
	private static int maxNumWeapons = 6;
	private static int weaponLevelEnabled = 0;
	private static int selectedWeapon = 0;
	private static int numberOfBombs = 0;
	
	private static bool playerBulletsEnabled = false;
	private static bool playerBombsEnabled = false;
	private static bool playerMissilesEnabled = false;
	private static bool bulletsClicked = false;
	private static bool bombsClicked = false;
	private static bool missilesClicked = false;
	
	public static int WeaponLevelEnabled
	{		
		get {
			return weaponLevelEnabled;
		}
		// Values above maxNumWeapons are ignored and the previous level is kept, so setting 7
		// changes nothing; negative values are not rejected.
		set
		{   if (value <= maxNumWeapons)
				weaponLevelEnabled = value;
		}
	}
	
	public static int SelectedWeapon
	{		
		get {
			return selectedWeapon;
		}
		set
		{  
				selectedWeapon = value;
		}
	}


	public static bool PlayerBulletsEnabled
	{		
		get {
			return playerBulletsEnabled;
		}
		set
		{  
				playerBulletsEnabled = value;
		}
	}
	
	public static bool PlayerBombsEnabled
	{		
		get {
			return playerBombsEnabled;
		}
		set
		{  
				playerBombsEnabled = value;
		}
	}
	
	public static bool PlayerMissilesEnabled
	{		
		get {
			return playerMissilesEnabled;
		}
		set
		{  
				playerMissilesEnabled = value;
		}
	}
	
	public static bool BulletsClicked
	{		
		get {
			return bulletsClicked;
		}
		set
		{  
				bulletsClicked = value;
		}
	}
	
	public static bool BombsClicked
	{		
		get {
			return bombsClicked;
		}
		set
		{  
				bombsClicked = value;
		}
	}
	
	public static bool MissilesClicked
	{		
		get {
			return missilesClicked;
		}
		set
		{  
				missilesClicked = value;
		}
	}
	
	
	
	/// <summary>
	/// Adds to the running total and copies it over the current level's slot: with currentLevel 2
	/// and a total of 1000, adding 500 makes both CurrentLevelScore and LevelScores[1] equal 1500.
	/// </summary>
	public static void AddToCurrentLevelScore(int scoreValue)
	{
		CurrentLevelScore += scoreValue;
		LevelScores[currentLevel-1] = CurrentLevelScore;
	}
	
	/// <summary>
	/// One-based: GetLevelScore(1) reads LevelScores[0], and 0 throws IndexOutOfRangeException.
	/// </summary>
	public static int GetLevelScore(int level)
	{
		return LevelScores[level-1];
	}	
	
	// SCORE FOR CURRENT LEVEL
	public static int GetLevelScore()
	{
		return LevelScores[CurrentLevel-1];
	}
	
	// TOTAL SCORE FOR LEVELS
	public static int GetTotalScore()
	{
		int totalScore = 0;
		for(int i=0;i<9;i++)
		{
			totalScore += LevelScores[i];	
		}
		
		return totalScore;
	}
	
	// Get total score minus current level
	public static int GetTotalScoreMinusCurrentLevel()
	{
		// With stored scores of 1000 and 2000 and the rest 0, and currentLevel 2, this returns
		// 1000.
		int totalScore = 0;
		for(int i=0;i<9;i++)
		{
			if (i != currentLevel-1)
				totalScore += LevelScores[i];
		}
		
		return totalScore;
	}
	
	private static void SaveScores()
	{
		if (debug)
			Debug.Log("Saving Scores...");
		
		PlayerPrefs.SetInt("Level1Score",LevelScores[0]);
		PlayerPrefs.SetInt("Level2Score",LevelScores[1]);
		PlayerPrefs.SetInt("Level3Score",LevelScores[2]);
		PlayerPrefs.SetInt("Level4Score",LevelScores[3]);
		PlayerPrefs.SetInt("Level5Score",LevelScores[4]);
		PlayerPrefs.SetInt("Level6Score",LevelScores[5]);
		PlayerPrefs.SetInt("Level7Score",LevelScores[6]);
		PlayerPrefs.SetInt("Level8Score",LevelScores[7]);
		PlayerPrefs.SetInt("Level9Score",LevelScores[8]);
	}
	
	private static void LoadScores()
	{
		LevelScores[0] = PlayerPrefs.GetInt("Level1Score",0);
		LevelScores[1] = PlayerPrefs.GetInt("Level2Score",0);
		LevelScores[2] = PlayerPrefs.GetInt("Level3Score",0);
		LevelScores[3] = PlayerPrefs.GetInt("Level4Score",0);
		LevelScores[4] = PlayerPrefs.GetInt("Level5Score",0);
		LevelScores[5] = PlayerPrefs.GetInt("Level6Score",0);
		LevelScores[6] = PlayerPrefs.GetInt("Level7Score",0);
		LevelScores[7] = PlayerPrefs.GetInt("Level8Score",0);
		LevelScores[8] = PlayerPrefs.GetInt("Level9Score",0);
	}
	
}
