/*
 * Holds shared tuning values and the static state that gameplay classes read and write, such as
 * pause, game-over and power-up flags, counters and audio sources. Readonly tables fix the staged
 * fall drag, the bonus number words and the achievement tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalConstant : MonoBehaviour {

	public const int coinsContinue = 150;
	public const int coinsTimeStopper = 20;
	public const int coinsIce = 60;
	public const int coinsPiranha = 90;
	public const int coinsGlowGuid = 150;
	
	public const float PirahnaTime = 3.5f;
	public const int WaterFreezTime = 10;
	public const int timeStopper = 10;
	public const int GlowGuidTime = 10;
	
	public const int coinsCorrectAns = 1;
	public const int coinsDaily = 10;
	public const int coinsWeekly = 40;
	
	public const int waterActualLenth = 17;
	public const int acheivementCoins = 10;

	public static bool isCorrectWord = false;
	public static bool isWrongWord = false;
	public static bool isGameOver = false;
	public static bool isPause = false;
	
	/// <summary>
	/// Step size for GameObjectFall, with fallingTime as its repeat interval; 1 unit every 0.5
	/// seconds is 2 units a second.
	/// </summary>
	public static float fallingSpeed = 1f;
	public static float fallingTime = 0.5f;
	
	public static string correctAnsWord = string.Empty;
	
	
	public static float score = 0;

	public static bool isWaterLevelDecrease = false;
	/// <summary>
	/// While true, GamePlay spawns nothing.
	/// </summary>
	public static bool isPiranha = false;
	public static bool isWaterFreez = false;
	
	
	public static bool isTimeStopper = false;
	public static bool isGlow = false;
	
	public static bool isGameObjectCollideWWater = false; // for going under water littl bit //For passing the object to direct to water..
	
	
    /// <summary>
    /// GamePlay spawns a fresh object rather than reusing one found in this list.
    /// </summary>
    public static List<GameObject> underWaterObjects;
	/// <summary>
	/// GamePlay.GetXpoint reads this list's count parity and its last entry's x to pick a spawn
	/// column.
	/// </summary>
	public static List<GameObject> underWaterObjectsDis;
	
	/// <summary>
	/// Reset in GamePlay.Start and raised once per spawn; compared with the goIncreaseGradually
	/// keys.
	/// </summary>
	public static int objectCount = 0;
	/// <summary>
	/// When it equals 10, the next word is a bonus number and this returns to 0.
	/// </summary>
	public static int noOfObjectBlast = 0;
	public static int noOfTimePlayed = 1;
	public static float earnCoins = 0;
	/// <summary>
	/// True after a normal spawn, false when a spawn was skipped for a piranha.
	/// </summary>
	public static bool isGanreateObjectPirahna = false;
	
	public static AudioSource Button1;
	public static AudioSource Button2;
	public static AudioSource[] CorrectAnswer;
	public static AudioSource FallingOnIce;
	public static AudioSource FishEffect;
	public static AudioSource Gameover;
	public static AudioSource GamePlayBG;
	public static AudioSource GlowGuide;
	public static AudioSource Ice;
	public static AudioSource MainMenuBG;
	public static AudioSource[] ObjectFaliing;
	public static AudioSource PowerUpActivating;
	public static AudioSource star;
	public static AudioSource SwipingLetters;
	public static AudioSource TimerStoper;
	public static AudioSource WaterEffectBG;
	
	public static int coinsShare = 3;

	public static readonly int[,] WaterLevel = new int[,]
									{
		{25,35,45,55,70,85,95},
		{10,25,40,55,70,85,100},
		{10,25,40,55,70,85,100}
	};
	
	/// <summary>
	/// GOFallingValue reads this by position with ElementAt, so keys must stay ascending and the
	/// first key must be 0. Values are Rigidbody drag: 10 at the start, 9 once five objects have
	/// spawned, down to 2.5 from one hundred.
	/// </summary>
	public static readonly Dictionary<int, float> goIncreaseGradually = new Dictionary<int, float>()
	{
		{0, 10f},
		{5, 9f},
		{10, 8f},
		{15, 7f},
		{20, 6f},
		{30, 5f},
		{40, 4f},
		{60, 3f},
		{100, 2.5f}
	};

	//object achievements
	public static readonly Dictionary<string, int> ObjectAchievements = new Dictionary<string, int>()
	{
		{"ww.obj.5", 5},
		{"ww.obj.10", 10},
		{"ww.obj.25", 25},
		{"ww.obj.50", 50},
		{"ww.obj.80", 80},
		{"ww.obj.150", 150},
		{"ww.obj.300", 300},
		{"ww.obj.500", 500}
	};
	
	//power up achievements
	public static readonly Dictionary<string, string> PowerupAchievements = new Dictionary<string, string>()
	{
		{"ww.piranha.5", "piranha_5"},
		{"ww.ice.10", "ice_10"},
		{"ww.timer.10", "timestopper_10"},
		{"ww.guide.5", "glowguide_5"},
		{"ww.powers.5", "overalluse_5"},
		{"ww.powers.15", "overalluse_15"},
		{"ww.piranha.15", "piranha_15"},
		{"ww.timer.15", "timestopper_15"},
		{"ww.guide.10", "glowguide_10"}
	};
	
	//scoring achievements
	public static readonly Dictionary<string, int> ScoreAchievements = new Dictionary<string, int>()
	{
		{"ww.score.60", 60},
		{"ww.score.120", 120},
		{"ww.score.200", 200},
		{"ww.score.500", 500},
		{"ww.score.1000", 1000},
		{"ww.score.1500", 1500},
		{"ww.score.3000", 3000},
		{"ww.score.5000", 5000}
	};
	
	/// <summary>
	/// Keys 2 to 7 match Random.Range(2, 8) in GamePlay, and each value is also loaded as a sprite
	/// name.
	/// </summary>
	public static readonly Dictionary<int, string> bonusNumber = new Dictionary<int, string>()
	{
		{2,"Two"},
		{3,"Three"},
		{4,"Four"},
		{5,"Five"},
		{6,"Six"},
		{7,"Seven"}
	};
	
	//FroBallon
	public static int increaseTime = 0;
	public static int mode = 0;
	
	public static int[] objectLimitCount = new int[]{10, 10, 10, 10};
	public static int[] time = new int[]{10, 10, 10, 10};
	
}
