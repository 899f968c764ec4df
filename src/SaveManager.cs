using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs: coins, the shop strings and the high score.
/// The score of the current run is kept in memory only.
/// </summary>
public static class SaveManager
{
    public static int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); PlayerPrefs.Save(); }
    }

    public static string ShopData
    {
        get { return PlayerPrefs.GetString("ShopData", ""); }
        set { PlayerPrefs.SetString("ShopData", value); PlayerPrefs.Save(); }
    }

    public static string ShopDataUpgrade
    {
        get { return PlayerPrefs.GetString("ShopDataUpgrade", ""); }
        set { PlayerPrefs.SetString("ShopDataUpgrade", value); PlayerPrefs.Save(); }
    }

    public static int Score { get; set; }

    public static int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); PlayerPrefs.Save(); }
    }
}
