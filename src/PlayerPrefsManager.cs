/*
 * Keeps settings, defaults, player names, the saved tournament, per-discipline score tables, the
 * player id and several flags in Unity PlayerPrefs, always as strings. Booleans are written as
 * lowercase "true"/"false" and read back by comparing with "true". Numbers are written with
 * ToString and read with int.Parse. Score tables and the tournament pass through TournamentHelper,
 * and click data through JsonUtility. Several flags mean something only by whether their key
 * exists. InitializePlayerPrefs fills in the three settings when they are absent, so later reads
 * see those defaults instead of false.
 */
using UnityEngine;

public class PlayerPrefsManager 
{
    private static string KEY_SETTINGS_VIBRATIONS = "settings_vibrations";
    private static string KEY_SETTINGS_SOUNDS = "settings_sounds";
    private static string KEY_SETTINGS_GOOGLE_PLAY_GAMES = "settings_gpg";

    private static string KEY_DEFAULTS_NUMBER_OF_PLAYERS = "defaults_number_of_players";
    private static string KEY_DEFAULTS_DIFFICULTY_LEVEL = "defaults_difficulty_level";

    private static string KEY_TOURNAMENT_SAVE = "tournament_save";

    private static string KEY_PLAYER_NAME = "player_name_";

    private static string KEY_SCORES_ARCHERY = "scores_archery";
    private static string KEY_SCORES_CYCLING = "scores_cycling";
    private static string KEY_SCORES_SPRINT = "scores_sprint";
    private static string KEY_SCORES_SWIMMING = "scores_swimming";
    private static string KEY_SCORES_CLUBTHROW = "scores_clubthrow";

    private static string KEY_PLAYER_ID = "keyPlayerId";

    private static string KEY_GOOGLE_PLAY_RATED = "google_play_rated";
    private static string KEY_FACEBOOK_SHARED = "facebook_shared";

    private static string KEY_CONFIGS_PROMOTION = "configs_promotion";
    private static string KEY_CONFIGS_ADS = "configs_ads";
    private static string KEY_CONFIGS_FACEBOOK = "configs_facebook";
    private static string KEY_CONFIGS_CLICKS = "configs_clicks";

    /// <summary>
    /// Only missing keys are written, so values already stored survive every call: vibrations and
    /// sounds default to on and Google Play Games to off.
    /// </summary>
    public static void InitializePlayerPrefs()
    {
        if (!PlayerPrefs.HasKey(KEY_SETTINGS_VIBRATIONS))
        {
            SetSettingsVibrations(true);
        }

        if (!PlayerPrefs.HasKey(KEY_SETTINGS_SOUNDS))
        {
            SetSettingsSounds(true);
        }

        if (!PlayerPrefs.HasKey(KEY_SETTINGS_GOOGLE_PLAY_GAMES))
        {
            SetSettingsGooglePlayGames(false);
        }
    }

    public static bool GetSettingsVibrations()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so an absent value, or
        // any value other than "true", reads as false.
        return PlayerPrefs.GetString(KEY_SETTINGS_VIBRATIONS).CompareTo("true") == 0;
    }

    public static bool GetSettingsSounds()
    {
        return PlayerPrefs.GetString(KEY_SETTINGS_SOUNDS).CompareTo("true") == 0;
    }

    public static bool GetSettingsGooglePlayGames()
    {
        return PlayerPrefs.GetString(KEY_SETTINGS_GOOGLE_PLAY_GAMES).CompareTo("true") == 0;
    }

    public static int GetDefaultsNumberOfPlayers()
    {
        // An absent key gives 1; a stored value that is not an integer makes int.Parse throw
        // FormatException.
        return PlayerPrefs.HasKey(KEY_DEFAULTS_NUMBER_OF_PLAYERS) ? int.Parse(PlayerPrefs.GetString(KEY_DEFAULTS_NUMBER_OF_PLAYERS)) : 1;
    }

    public static int GetDefaultsDifficultyLevel()
    {
        // Difficulty falls back to the medium level when the key is absent.
        return PlayerPrefs.HasKey(KEY_DEFAULTS_DIFFICULTY_LEVEL) ? int.Parse(PlayerPrefs.GetString(KEY_DEFAULTS_DIFFICULTY_LEVEL)) : TournamentHelper.MEDIUM_LEVEL;
    }

    public static void SetSettingsVibrations(bool value)
    {
        // bool.ToString gives "True" or "False", and lowering it matches the "true" comparison in
        // the getters.
        PlayerPrefs.SetString(KEY_SETTINGS_VIBRATIONS, value.ToString().ToLower());
    }

    public static void SetSettingsSounds(bool value)
    {
        PlayerPrefs.SetString(KEY_SETTINGS_SOUNDS, value.ToString().ToLower());
    }

    public static void SetSettingsGooglePlayGames(bool value)
    {
        PlayerPrefs.SetString(KEY_SETTINGS_GOOGLE_PLAY_GAMES, value.ToString().ToLower());
    }

    public static void SetDefaultsNumberOfPlayers(int value)
    {
        PlayerPrefs.SetString(KEY_DEFAULTS_NUMBER_OF_PLAYERS, value.ToString());
    }

    public static void SetDefaultsDifficultyLevel(int value)
    {
        PlayerPrefs.SetString(KEY_DEFAULTS_DIFFICULTY_LEVEL, value.ToString());
    }

    // ---

    public static string GetPlayerDefaultName(int playerNumber)
    {
        // Each player number has its own key, so player 0 is stored under "player_name_0". A
        // number with nothing stored yields an empty string.
        return PlayerPrefs.HasKey(KEY_PLAYER_NAME + playerNumber) ? PlayerPrefs.GetString(KEY_PLAYER_NAME + playerNumber) : "";
    }

    public static void SetPlayerDefaultName(int playerNumber, string playerName)
    {
        PlayerPrefs.SetString(KEY_PLAYER_NAME + playerNumber, playerName);
    }

    // ---

    public static bool IsTournamentInProgress()
    {
        // A tournament counts as in progress exactly while its save key exists, so
        // ClearTournamentData is what ends it.
        return PlayerPrefs.HasKey(KEY_TOURNAMENT_SAVE);
    }

    public static void SaveTournamentData(TournamentData tournamentData)
    {
        PlayerPrefs.SetString(KEY_TOURNAMENT_SAVE, TournamentHelper.StringifyTournamentData(tournamentData));
    }

    public static TournamentData ReadTournamentData()
    {
        // Without the key, the parser receives an empty string.
        return TournamentHelper.ParseTournamentData(PlayerPrefs.GetString(KEY_TOURNAMENT_SAVE));
    }

    public static void ClearTournamentData()
    {
        PlayerPrefs.DeleteKey(KEY_TOURNAMENT_SAVE);
    }

    // ---

    public static ScoreData GetScoreDataArchery()
    {
        // An absent key gives a fresh ScoreData with nine empty slots, not null.
        return PlayerPrefs.HasKey(KEY_SCORES_ARCHERY) ? TournamentHelper.ParseScoreData(PlayerPrefs.GetString(KEY_SCORES_ARCHERY)) : new ScoreData();
    }

    public static ScoreData GetScoreDataCycling()
    {    
        return PlayerPrefs.HasKey(KEY_SCORES_CYCLING) ? TournamentHelper.ParseScoreData(PlayerPrefs.GetString(KEY_SCORES_CYCLING)) : new ScoreData();
    }

    public static ScoreData GetScoreDataSprint()
    {        
        return PlayerPrefs.HasKey(KEY_SCORES_SPRINT) ? TournamentHelper.ParseScoreData(PlayerPrefs.GetString(KEY_SCORES_SPRINT)) : new ScoreData();
    }

    public static ScoreData GetScoreDataSwimming()
    {     
        return PlayerPrefs.HasKey(KEY_SCORES_SWIMMING) ? TournamentHelper.ParseScoreData(PlayerPrefs.GetString(KEY_SCORES_SWIMMING)) : new ScoreData();
    }

    public static ScoreData GetScoreDataClubThrow()
    {
        return PlayerPrefs.HasKey(KEY_SCORES_CLUBTHROW) ? TournamentHelper.ParseScoreData(PlayerPrefs.GetString(KEY_SCORES_CLUBTHROW)) : new ScoreData();
    }

    public static void SetScoreDataArchery(ScoreData data)
    {
        // Each setter replaces the whole serialised table for that discipline.
        PlayerPrefs.SetString(KEY_SCORES_ARCHERY, TournamentHelper.StringifyScoreData(data));
    }

    public static void SetScoreDataCycling(ScoreData data)
    {      
        PlayerPrefs.SetString(KEY_SCORES_CYCLING, TournamentHelper.StringifyScoreData(data));
    }

    public static void SetScoreDataSprint(ScoreData data)
    {       
        PlayerPrefs.SetString(KEY_SCORES_SPRINT, TournamentHelper.StringifyScoreData(data));
    }

    public static void SetScoreDataSwimming(ScoreData data)
    {
        PlayerPrefs.SetString(KEY_SCORES_SWIMMING, TournamentHelper.StringifyScoreData(data));
    }

    public static void SetScoreDataClubThrow(ScoreData data)
    {        
        PlayerPrefs.SetString(KEY_SCORES_CLUBTHROW, TournamentHelper.StringifyScoreData(data));
    }
   
    // ---

    public static string GetPlayerId()
    {
        // The device identifier is stored on the first call, and later calls return that stored
        // copy without reading SystemInfo again.
        if (!PlayerPrefs.HasKey(KEY_PLAYER_ID))
        {
            string deviceId = SystemInfo.deviceUniqueIdentifier;

            if (deviceId != null)
            {
                PlayerPrefs.SetString(KEY_PLAYER_ID, deviceId);
            }
        }

        // Returns null when no identifier could be stored.
        return PlayerPrefs.HasKey(KEY_PLAYER_ID) ? PlayerPrefs.GetString(KEY_PLAYER_ID) : null;
    }
        
    // ---

    public static bool IsGooglePlayRated()
    {
        // Only the key's presence counts; the stored text is never read.
        return PlayerPrefs.HasKey(KEY_GOOGLE_PLAY_RATED);
    }

    public static void SetGooglePlayRated(bool value)
    {
        // False deletes the key rather than storing "False", because IsGooglePlayRated checks only
        // whether the key exists. SetFacebookShared follows the same pattern.
        if (value)
        {
            PlayerPrefs.SetString(KEY_GOOGLE_PLAY_RATED, value.ToString());
        } else 
        {
            PlayerPrefs.DeleteKey(KEY_GOOGLE_PLAY_RATED);
        }
    }

    public static bool IsFacebookShared()
    {
        return PlayerPrefs.HasKey(KEY_FACEBOOK_SHARED);
    }

    public static void SetFacebookShared(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetString(KEY_FACEBOOK_SHARED, value.ToString());
        } else 
        {
            PlayerPrefs.DeleteKey(KEY_FACEBOOK_SHARED);
        }
    }

    public static bool IsConfigsPromotion()
    {
        // This separates a stored promotion from none, because GetConfigsPromotion returns an
        // empty string both for an empty value and for a missing key.
        return PlayerPrefs.HasKey(KEY_CONFIGS_PROMOTION);
    }

    public static string GetConfigsPromotion()
    {
        return PlayerPrefs.GetString(KEY_CONFIGS_PROMOTION);
    }

    public static void SetConfigsPromotion(string value)
    {
        PlayerPrefs.SetString(KEY_CONFIGS_PROMOTION, value);
    }

    public static bool IsConfigsClicks()
    {
        return PlayerPrefs.HasKey(KEY_CONFIGS_CLICKS);
    }

    public static ClicksData GetConfigsClicks()
    {
        // Deserialises the stored JSON into a new ClicksData; IsConfigsClicks reports whether
        // anything has been stored.
        return JsonUtility.FromJson<ClicksData>(PlayerPrefs.GetString(KEY_CONFIGS_CLICKS));
    }

    public static void SetConfigsClicks(ClicksData value)
    {
        // Stores the whole object as JSON and replaces any earlier value.
        PlayerPrefs.SetString(KEY_CONFIGS_CLICKS, JsonUtility.ToJson(value));
    }
}
