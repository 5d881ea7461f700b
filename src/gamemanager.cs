/*
 * Wraps the PlayerPrefs int keys for coins, the damage-upgrade price, the damage level and the
 * level, with the instance set in Awake being how tests reach it. Keys never set read as 0, except
 * the price, which reads as 500.
 */
using UnityEngine;

// The stored progress. Damage level and level are zero-based.
public class gamemanager : MonoBehaviour
{
    public static gamemanager instance;

    void Awake()
    {
        instance = this;
    }

    public int getcoin() => PlayerPrefs.GetInt("coin");
    public void setcoin(int coin) => PlayerPrefs.SetInt("coin", coin);
    public int getmoneydmg() => PlayerPrefs.GetInt("moneydmg", 500);
    public void setmoneydmg(int moneydmg) => PlayerPrefs.SetInt("moneydmg", moneydmg);
    public int getdamage() => PlayerPrefs.GetInt("damage");
    public void setdamage(int damage) => PlayerPrefs.SetInt("damage", damage);
    public int getLevel() => PlayerPrefs.GetInt("level");
    public void setLevel(int level) => PlayerPrefs.SetInt("level", level);
}
