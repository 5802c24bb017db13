/*
 * Reports achievement unlocks to whatever platform Unity's Social API is bound to. One copy in the
 * scene publishes itself through the static instance field when Start runs. Other code then calls
 * checkAcheivement with an enum member, and a switch maps that member to a fixed achievement ID
 * string and reports it at progress 100, the fully unlocked value. The outcome comes back later
 * through a callback that only writes a success or failure line to the debug log. Nothing is
 * stored here, so callers decide when an achievement is earned and whether to report it again.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// Must sit on an object in the scene so that Start runs and fills instance; it has no Awake,
/// Update or other per-frame work.
/// </summary>
public class AchievementsScript : MonoBehaviour {
    /// <summary>
    /// One member per achievement; checkAcheivement turns a member into its ID string, and nothing
    /// here compares a player's stars, coins or progress against the number in a member name, so
    /// the caller must check the threshold before calling.
    /// </summary>
    public enum achievementValues
    {
        /// <summary>
        /// The three ModeNComplete members map to the MODE1, MODE2 and MODE3 COMPLETE IDs; there is
        /// no mode-4 completion member, only a mode-4 unlock.
        /// </summary>
        Mode1Complete,
        Mode2Complete,
        Mode3Complete,
        /// <summary>
        /// Spelled LevelCreater here, while its ID and log text use LEVEL_CREATOR and LevelCreator,
        /// so a text search for one spelling will not find the other.
        /// </summary>
        LevelCreater,
        GameSupporter,
        /// <summary>
        /// The stars members run in ascending order from 10 to 324, and each is reported on its
        /// own: reporting stars50 does not report stars10 or stars30, so a caller crossing several
        /// thresholds at once must call once per member.
        /// </summary>
        stars10,
        stars20,
        stars30,
        stars50,
        stars75,
        stars100,
        stars125,
        stars150,
        stars200,
        stars250,
        stars300,
        stars324,
        /// <summary>
        /// Coin thresholds from 200 to 5000 follow the same rule as the star members: one call per
        /// threshold crossed.
        /// </summary>
        coins200,
        coins500,
        coins1000,
        coins1500,
        coins2000,
        coins3000,
        coins4000,
        coins5000,
        /// <summary>
        /// The unlock members cover modes 2, 3 and 4 and have no mode-1 counterpart.
        /// </summary>
        Mode2Unlocked,
        Mode3Unlocked,
        Mode4Unlocked,
        /// <summary>
        /// Maps to the INVITE_FRIENDS ID; the log tag is InviteFriends with a capital I.
        /// </summary>
        inviteFriends,
        /// <summary>
        /// The GameComplete members cover 16 uneven steps from 2 to 100, denser near the top (90,
        /// 92, 94, 96, 98, 99, 100); like the others, each is a separate report.
        /// </summary>
        GameComplete2,
        GameComplete5,
        GameComplete10,
        GameComplete20,
        GameComplete25,
        GameComplete30,
        GameComplete50,
        GameComplete70,
        GameComplete75,
        GameComplete90,
        GameComplete92,
        GameComplete94,
        GameComplete96,
        GameComplete98,
        GameComplete99,
        GameComplete100,
        /// <summary>
        /// Last member; because members get integer values from 0 upward in declaration order,
        /// appending after it leaves existing values unchanged, while inserting earlier shifts
        /// every later one.
        /// </summary>
        BestBreaker

    }
	/// <summary>
	/// Static handle other scripts use to reach this component; it stays null until Start runs, and
	/// if several copies exist the last Start to run wins.
	/// </summary>
	public static AchievementsScript instance;
	// Use this for initialization
	void Start () {
		// Set in Start rather than Awake, so another script reading instance from its own Awake,
		// or from a Start that Unity happens to run first, sees null.
		instance = this;
	}

    /// <summary>
    /// Sends a single report for value and returns at once without a result; success or failure is
    /// known only later, inside the callback, and is only logged. Example: passing stars50 selects
    /// its case, calls ReportProgress with ACHIEVEMENT_ID_STARS50 and 100, and when the platform
    /// answers true the log shows "Star50 achievement Success".
    /// </summary>
    public void checkAcheivement(achievementValues value)
    {
        // Every declared member has a case and there is no default, so an integer cast to the enum
        // outside its range reports nothing and logs nothing.
        switch (value)
        {
            // Progress 100 in ReportProgress is the completed percentage, so each case unlocks its
            // achievement outright; no case sends partial progress.
            case achievementValues.Mode1Complete:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE1_COMPLETE", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    // The callback only logs; there is no retry and no flag set, so a
		                    // failed report leaves no trace except this log line, and the caller
		                    // must trigger it again.
		                    Debug.Log("Mode1Complete achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode1Complete achievement Failed");
	                    }
                    }
                );
                break;
            // Independent of Mode1Complete: completing mode 2 does not also report mode 1 here, so
            // a caller that wants both must make two calls.
            case achievementValues.Mode2Complete:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE2_COMPLETE", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Mode2Complete achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode2Complete achievement Failed");
	                    }
                    }
                );
                break;
            // Last of the completion cases; the cases follow the enum's declaration order, which
            // keeps a missing case easy to spot when a member is added.
            case achievementValues.Mode3Complete:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE3_COMPLETE", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Mode3Complete achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode3Complete achievement Failed");
	                    }
                    }
                );
                break;
            // The enum member LevelCreater meets the LEVEL_CREATOR ID string here; this case is
            // the only link between the two spellings.
            case achievementValues.LevelCreater:
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_CREATOR", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("LevelCreator achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("LevelCreator achievement Failed");
	                    }
                    }
                );
                break;
            // Any counting toward GameSupporter has to happen in the caller; this case only sends
            // the final unlock.
            case achievementValues.GameSupporter:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_SUPPORTER", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameSupporter achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameSupporter achievement Failed");
	                    }
                    }
                );
                break;
            // First star threshold; the log tag Star10 drops the plural of the member name
            // stars10, which matters when matching enum names to log output.
            case achievementValues.stars10:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS10", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star10 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star10 achievement Failed");
	                    }
                    }
                );
                break;
            // The number in the ID matches the number in the member name, the rule every stars
            // case here follows.
            case achievementValues.stars20:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS20", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star20 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star20 achievement Failed");
	                    }
                    }
                );
                break;
            // Thresholds up to 30 step by 10; from here the gaps widen to 50, 75, 100 and beyond.
            case achievementValues.stars30:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS30", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star30 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star30 achievement Failed");
	                    }
                    }
                );
                break;
            // A caller jumping from 40 to 80 stars has crossed both 50 and 75 and needs to call
            // for this case and the next.
            case achievementValues.stars50:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS50", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star50 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star50 achievement Failed");
	                    }
                    }
                );
                break;
            // From 50 to 150 the star thresholds rise in steps of 25.
            case achievementValues.stars75:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS75", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star75 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star75 achievement Failed");
	                    }
                    }
                );
                break;
            // The ID suffix is the plain threshold, so stars100 uses STARS100 with no padding or
            // separator.
            case achievementValues.stars100:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS100", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star100 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star100 achievement Failed");
	                    }
                    }
                );
                break;
            // As in every case, the callback may run after checkAcheivement has returned, so log
            // lines can appear out of order with the calls that caused them.
            case achievementValues.stars125:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS125", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star125 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star125 acievement Failed");
	                    }
                    }
                );
                break;
            // Last of the 25-step thresholds; after this the star gaps become 50.
            case achievementValues.stars150:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS150", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star150 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star150 achievement Failed");
	                    }
                    }
                );
                break;
            // stars200 begins the 50-step thresholds: 200, 250, 300.
            case achievementValues.stars200:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS200", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star200 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star200 achievement Failed");
	                    }
                    }
                );
                break;
            // The member, ID string and log tag all carry 250.
            case achievementValues.stars250:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS250", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star250 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star250 achievement Failed");
	                    }
                    }
                );
                break;
            // Last round hundred before the top threshold of 324.
            case achievementValues.stars300:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS300", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star300 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star300 achievement Failed");
	                    }
                    }
                );
                break;
            // Highest star case; no member exists beyond 324, so larger star counts need no
            // further calls.
            case achievementValues.stars324:
                Social.ReportProgress("ACHIEVEMENT_ID_STARS324", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Star324 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Star324 achievement Failed");
	                    }
                    }
                );
                break;
            // First coin threshold; coin cases use the log tag CoinsN, matching the member name
            // apart from the capital C.
            case achievementValues.coins200:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS200", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins200 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins200 achievement Failed");
	                    }
                    }
                );
                break;
            // Coin thresholds rise 200, 500, then by 500 up to 2000 and by 1000 up to 5000.
            case achievementValues.coins500:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS500", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins500 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins500 achievement Failed");
	                    }
                    }
                );
                break;
            // Crossing 1000 coins at once from below 200 passes three thresholds, needing calls
            // for coins200, coins500 and this case.
            case achievementValues.coins1000:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS1000", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins1000 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins1000 achievement Failed");
	                    }
                    }
                );
                break;
            // Like the star cases, this reports a fixed 100, not coins held divided by 1500.
            case achievementValues.coins1500:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS1500", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins1500 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins1500 achievement Failed");
	                    }
                    }
                );
                break;
            // Last of the 500-step coin thresholds.
            case achievementValues.coins2000:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS2000", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins2000 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins2000 achievement Failed");
	                    }
                    }
                );
                break;
            // From 2000 upward the coin thresholds step by 1000.
            case achievementValues.coins3000:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS3000", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins3000 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins3000 achievement Failed");
	                    }
                    }
                );
                break;
            // Reports only the 4000-coin achievement; 3000 and 5000 have their own cases.
            case achievementValues.coins4000:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS4000", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins4000 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins4000 achievement Failed");
	                    }
                    }
                );
                break;
            // Highest coin threshold; larger coin totals have no further case.
            case achievementValues.coins5000:
                Social.ReportProgress("ACHIEVEMENT_ID_COINS5000", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Coins5000 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Coins5000 achievement Failed");
	                    }
                    }
                );
                break;
            // The unlock cases are separate from the ModeNComplete cases above, so unlocking mode
            // 2 and completing it are two different reports.
            case achievementValues.Mode2Unlocked:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE2_UNLOCKED", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Mode2Unlocked achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode2Unlocked achievement Failed");
	                    }
                    }
                );
                break;
            // Same shape as Mode2Unlocked with the MODE3 ID; nothing here enforces the order in
            // which modes unlock.
            case achievementValues.Mode3Unlocked:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE3_UNLOCKED", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Mode3Unlocked achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode3Unlocked achievement Failed");
	                    }
                    }
                );
                break;
            // Mode 4 has an unlock case but no completion case in this switch.
            case achievementValues.Mode4Unlocked:
                Social.ReportProgress("ACHIEVEMENT_ID_MODE4_UNLOCKED", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("Mode4Unlocked achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("Mode4Unlocked achievement Failed");
	                    }
                    }
                );
                break;
            // Reports once; how many invites qualify is decided by the caller before calling.
            case achievementValues.inviteFriends:
                Social.ReportProgress("ACHIEVEMENT_ID_INVITE_FRIENDS", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("InviteFriends achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("InviteFriends achievement Failed");
	                    }
                    }
                );
                break;
            // First game-completion step; GameComplete cases carry the number in the member name
            // straight into the ID suffix, so GameComplete2 becomes GAME_COMPLETE2.
            case achievementValues.GameComplete2:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE2", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete2 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete2 achievement Failed");
	                    }
                    }
                );
                break;
            // The steps 2, 5, 10, 20, 25, 30 and 50 sit below the 70s; each has its own case and
            // ID.
            case achievementValues.GameComplete5:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE5", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete5 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete5 achievement Failed");
	                    }
                    }
                );
                break;
            // A caller moving from 5 to 12 has crossed only this step among the GameComplete
            // values.
            case achievementValues.GameComplete10:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE10", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete10 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete10 achievement Failed");
	                    }
                    }
                );
                break;
            // After this step come 25 and 30, both five apart.
            case achievementValues.GameComplete20:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE20", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete20 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete20 achievement Failed");
	                    }
                    }
                );
                break;
            // Between 20 and 30 there is one extra step, at 25.
            case achievementValues.GameComplete25:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE25", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete25 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete25 achievement Failed");
	                    }
                    }
                );
                break;
            // After 30 the next step jumps to 50.
            case achievementValues.GameComplete30:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE30", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete30 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete30 achievement Failed");
	                    }
                    }
                );
                break;
            // Last step before the jump to 70, the widest gap between neighbouring GameComplete
            // values.
            case achievementValues.GameComplete50:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE50", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete50 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete50 achievement Failed");
	                    }
                    }
                );
                break;

            // 70 and 75 are five apart, then the next step is 90.
            case achievementValues.GameComplete70:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE70", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete70 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete70 achievement Failed");
	                    }
                    }
                );
                break;
            // Reports the 75 step alone; a jump from 60 to 80 would need this case and the 70
            // case.
            case achievementValues.GameComplete75:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE75", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete75 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete75 achievement Failed");
	                    }
                    }
                );
                break;
             // From 90 to 98 the steps are two apart.
             case achievementValues.GameComplete90:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE90", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete90 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete90 achievement Failed");
	                    }
                    }
                );
                break;
            // Steps of 2 continue from here up to 98.
            case achievementValues.GameComplete92:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE92", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete92 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete92 achievement Failed");
	                    }
                    }
                );
                break;

            // Middle of the two-step run from 90 to 98.
            case achievementValues.GameComplete94:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE94", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete94 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete94 achievement Failed");
	                    }
                    }
                );
                break;
            // Reports the 96 step only; 94 and 98 are separate calls.
            case achievementValues.GameComplete96:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE96", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete96 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete96 achievement Failed");
	                    }
                    }
                );
                break;
             // Last two-step value before the single steps 99 and 100.
             case achievementValues.GameComplete98:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE98", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete98 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete98 achievement Failed");
	                    }
                    }
                );
                break;
            // One below the top; 99 and 100 are separate cases even though they are one apart.
            case achievementValues.GameComplete99:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE99", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete99 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete99 achievement Failed");
	                    }
                    }
                );
                break;
            // Top GameComplete step; there is no case above 100.
            case achievementValues.GameComplete100:
                Social.ReportProgress("ACHIEVEMENT_ID_GAME_COMPLETE100", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("GameComplete100 achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("GameComplete100 achievement Failed");
	                    }
                    }
                );
                break;
            // Last case in the switch, matching the last enum member; a new member needs its own
            // case here, or calls for it will do nothing, since there is no default.
            case achievementValues.BestBreaker:
                Social.ReportProgress("ACHIEVEMENT_ID_BEST_BREAKER", 100, (bool success) =>
                    {
	                    // handle success or failure
	                    if (success == true)
	                    {
		                    Debug.Log("BestBreaker achievement Success");
	                    }
	                    else
	                    {
		                    Debug.Log("BestBreaker achievement Failed");
	                    }
                    }
                );
                break;
        }
	}
}
