using UnityEngine;

/// <summary>
/// The game's shared state: the chosen bike and active road piece, the round's score and coins,
/// the speed limits and the PlayerPrefs key names. One instance comes from GetInstance.
/// </summary>
[System.Serializable]
public class GameControl {
	public static string PlayerBike = "GangBike";
	public static string ActiveTrack = "Track2_1";
	public static int score;
	public static int coins;
	public static bool isBoosted;
	// Traffic sleeps while farther than viewDistance from the bike, and is put away once the bike
	// is destroyAfterDistance past it.
	public static float viewDistance = 300;
	public static float destroyAfterDistance = 20;

	public const string FIRST_START_KEY = "FirstStart";
	public const string COINS_KEY = "Coins";
	public const string BEST_SCORE_KEY = "BestScore";
	public const string GAME_BESTSCORE_KEY = "GameBestScore";
	public const string GAME_BESTSCORED_PLAYER_KEY = "GameBestScoredPlayer";
	public const string PLAYER_NAME_KEY = "PlayerName";
	public const string PLAYER_EXISTS_KEY = "PlayerExists";

	private static GameControl instance;

	public bool VolumeOn = true;
	public bool isCrashed;
	public int Speed;
	public int TopSpeed;

	public static GameControl GetInstance() {
		if(instance == null) {
			instance = new GameControl();
		}
		return instance;
	}

	public virtual void SetSpeedLimits(int speed, int topSpeed) {
		Speed = speed;
		TopSpeed = topSpeed;
	}

	public virtual void AddScore(int points) {
		score += points;
	}

	// Clears the round: score, coins, boost and crash.
	public virtual void ResetGameData() {
		score = 0;
		coins = 0;
		isBoosted = false;
		isCrashed = false;
	}
}
