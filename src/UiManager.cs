/*
 * Runs the menu and in-game UI. Its labels show coins, upgrade price, damage level and level, all
 * read from gamemanager. Starting a round switches panels and sets the weapon wheel and the enemy
 * moving, retry or next level reloads the scene, and damage upgrades are bought here. Other
 * scripts reach it through the static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyUI.PickerWheelUI;

public class UiManager : MonoBehaviour {
    [SerializeField]
    PickerWheel pickerWheel;
    public static UiManager instance;
    public Text LevelText, secondmessage, money, damagemoney, damagelvl;
    public bool skinEnter;
    public GameObject ingamepanel, playerSelectionPanel, startpanel, gameplaypanel, losepanel, winpanel;
    public ParticleSystem dmgupeffect;
    void Awake() {
        // Only the first UiManager to wake becomes the shared instance; later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {

        money.text = gamemanager.instance.getcoin().ToString();
        damagemoney.text = gamemanager.instance.getmoneydmg().ToString();
        // Stored levels start at zero, so one is added for display; stored 0 shows as 1.
        damagelvl.text = "伤害 等级 " + (gamemanager.instance.getdamage() + 1);

        LevelText.text = "关卡 " + (gamemanager.instance.getLevel() + 1);
    }
    public void btn_retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void nextlvl()
    {
        // Raises the level through gamemanager, then reloads the current scene to start the next
        // round.
        gamemanager.instance.setLevel(gamemanager.instance.getLevel() + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void btnstartgame()
    {
        SoundManager.instance.Play("btnlvl");
        startpanel.SetActive(false);
        ingamepanel.SetActive(true);
        gameplaypanel.SetActive(true);


        FindObjectOfType<weaponCtr>().startspinwheel();




        FindObjectOfType<enemyCtrl>().mainenemy.GetComponent<Animator>().Play("walk");
        FindObjectOfType<enemyCtrl>().goforplayer = true;
    }

    public void damagelvlup() {


        // With 1200 coins and a price of 500, coins drop to 700, the price rises to 1000 and the
        // damage level goes up by one.
        if (gamemanager.instance.getcoin() >= gamemanager.instance.getmoneydmg())
        {
            SoundManager.instance.Play("btnlvl");

            gamemanager.instance.setcoin(gamemanager.instance.getcoin()- gamemanager.instance.getmoneydmg());

            gamemanager.instance.setmoneydmg(gamemanager.instance.getmoneydmg() + 500);
            gamemanager.instance.setdamage(gamemanager.instance.getdamage() + 1);

            money.text = gamemanager.instance.getcoin().ToString();
            damagemoney.text = gamemanager.instance.getmoneydmg().ToString();

            damagelvl.text = "伤害 等级 " + (gamemanager.instance.getdamage() + 1);
                

            // Recomputes enemy health and weapon damage for the new damage level, which also
            // refills the enemy's health to its maximum.
            FindObjectOfType<enemyCtrl>().setlvl();

            dmgupeffect.Play();
        }
    }

    public void addmoney()
    {
        ADManager._instance.showVideo(() =>
        {
            print("这里写获得奖励的方法");
            // Rewarded-video callback: adds 1000 straight to the "coin" PlayerPrefs key, then
            // refreshes the coin label.
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 1000);
            money.text = gamemanager.instance.getcoin().ToString();
        }, null);
    }

}
