/*
 * Drives the example scene through game's helpers, calling UiManager handlers directly or through
 * game.press, and checks texts, active panels, enemy state and stored progress. Each test's start
 * wipes PlayerPrefs before seeding coins and level, so stored progress never carries over between
 * tests. Time.time and the other static stub state do carry over.
 */
using UnityEngine;
using Xunit;

// Each test loads the scene of example/ with the stored progress it names, then plays as the user would.
public class GameTests
{
    /// <summary>
    /// Looked up each time, so after a start they point at the newly built scene's objects.
    /// </summary>
    static UiManager ui => game.ui;
    static enemyCtrl enemy => MonoBehaviour.FindObjectOfType<enemyCtrl>();
    static weaponCtr weapons => MonoBehaviour.FindObjectOfType<weaponCtr>();

    static void start(int coin = 0, int level = 0)
    {
        // Clearing first makes moneydmg and damage fall back to 500 and 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.SetInt("level", level);
        game.start();
    }

    static string[] texts() => new[] { ui.money.text, ui.damagemoney.text, ui.damagelvl.text, ui.LevelText.text };

    [Fact]
    public void start_screen_shows_stored_progress()
    {
        start();
        Assert.Equal(new[] { "0", "500", "伤害 等级 1", "关卡 1" }, texts());
        PlayerPrefs.SetInt("coin", 700);
        PlayerPrefs.SetInt("moneydmg", 1500);
        PlayerPrefs.SetInt("damage", 2);
        PlayerPrefs.SetInt("level", 3);
        game.start();
        // Stored values are zero-based and shown one-based: damage 2 shows as level 3, and level 3
        // shows as 4.
        Assert.Equal(new[] { "700", "1500", "伤害 等级 3", "关卡 4" }, texts());
    }

    [Fact]
    public void start_button_starts_the_fight()
    {
        start();
        ui.btnstartgame();
        Assert.False(ui.startpanel.activeSelf);
        Assert.True(ui.ingamepanel.activeSelf && ui.gameplaypanel.activeSelf && enemy.goforplayer);
        Assert.Equal("walk", enemy.mainenemy.GetComponent<Animator>().state);
    }

    [Fact]
    public void thrown_weapon_hits_and_the_wheel_throws_again()
    {
        start();
        ui.btnstartgame();
        // The wheel's one-second wait is 50 frames, after which a weapon copy sits under
        // weaponCtr.
        game.run(() => weapons.go);
        Transform weapon = weapons.transform.GetChild(0);
        Assert.Equal("wapoen", weapon.gameObject.tag);
        Assert.Contains(weapon.name, new[] { "knife", "axe", "spear" });
        game.run(() => !weapons.go);
        // One hit at damage level 1 is expected to take 10 from 100, leaving 90 and a bar filled
        // to 90/100.
        Assert.Equal(90, enemy.health);
        Assert.Equal(0.9f, enemy.imghealth.fillAmount);
        game.run(() => weapons.go);
        // Only the new copy is left, so the copy that hit is gone.
        Assert.Equal(1, weapons.transform.childCount);
        Assert.NotSame(weapon, weapons.transform.GetChild(0));
    }

    [Fact]
    public void fight_at_level_one_is_won()
    {
        start(coin: 100);
        game.press("btnstartgame");
        Assert.True(ui.winpanel.activeSelf);
        // Starting from 100 coins, the win is expected to add 1000 to 1999.
        Assert.InRange(gamemanager.instance.getcoin(), 1100, 2099);
        Assert.Equal("dance", enemy.mnplayer.GetComponent<Animator>().state);
        Assert.True(System.Array.Find(SoundManager.instance.sounds, sound => sound.name == "win").isPlaying);
        start();
        // With neither collider a trigger, the stub reports the hit as OnCollisionEnter, and the
        // fight must still be won.
        enemy.gameObject.GetComponent<Collider>().isTrigger = false;
        game.press("btnstartgame");
        Assert.True(ui.winpanel.activeSelf);
    }

    [Fact]
    public void fight_at_a_high_level_is_lost()
    {
        start(level: 20);
        game.press("btnstartgame");
        Assert.True(ui.losepanel.activeSelf);
        Assert.Equal("die", enemy.mnplayer.GetComponent<Animator>().state);
        // The loss is expected to ask for exactly one interstitial, counted by the ADManager stub.
        Assert.Equal(1, ADManager._instance.inserts);
    }

    [Fact]
    public void retry_reloads_the_same_level()
    {
        start(level: 2);
        ui.btnstartgame();
        game.press("btn_retry");
        Assert.True(ui.startpanel.activeSelf);
        Assert.Equal("关卡 3", ui.LevelText.text);
    }

    [Fact]
    public void next_level_is_stored_and_harder()
    {
        start();
        game.press("nextlvl");
        Assert.Equal("关卡 2", ui.LevelText.text);
        Assert.Equal(200, enemy.health);
    }

    [Fact]
    public void damage_upgrade_needs_the_price_in_coins()
    {
        start(coin: 499);
        ui.damagelvlup();
        // 499 coins is below the 500 price, so nothing changes and no effect plays.
        Assert.Equal(new[] { "499", "500", "伤害 等级 1", "关卡 1" }, texts());
        Assert.False(ui.dmgupeffect.isPlaying);
        PlayerPrefs.SetInt("coin", 1000);
        ui.damagelvlup();
        // Paying 500 from 1000 leaves 500, the price doubles to 1000, and weapon damage goes from
        // 10 to 20.
        Assert.Equal(new[] { "500", "1000", "伤害 等级 2", "关卡 1" }, texts());
        Assert.Equal(20, enemy.waepondamage);
        Assert.True(ui.dmgupeffect.isPlaying);
    }

    [Fact]
    public void rewarded_ad_adds_1000_coins()
    {
        start(coin: 30);
        ui.addmoney();
        // The ADManager stub rewards at once, so 30 becomes 1030.
        Assert.Equal("1030", ui.money.text);
    }

    [Fact]
    public void enemy_is_picked_by_level()
    {
        start(level: 3);
        // Children are in creation order enemy0 to enemy4, so level 3 picks enemy3; level 9 lies
        // past the five and must still pick one of them.
        Assert.Same(enemy.transform.GetChild(3).gameObject, enemy.mainenemy);
        start(level: 9);
        Assert.InRange(enemy.enemnumber, 0, 4);
        Assert.True(enemy.mainenemy.activeSelf);
    }
}
