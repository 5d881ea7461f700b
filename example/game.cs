// The host's part, Unity's in the real game: lays the scene out as the editor's scene would, runs
// frames, and presses the UiManager buttons whose handler names the user types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyUI.PickerWheelUI;

public static class game
{
    /// <summary>
    /// Looked up on every use, so after start reloads the scene it gives the new scene's UiManager
    /// rather than one from before.
    /// </summary>
    public static UiManager ui => MonoBehaviour.FindObjectOfType<UiManager>();

    static void Main()
    {
        start();
        Console.WriteLine(state());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(press(line) ? state() : line + " is no button");
        }
    }

    public static void start()
    {
        // LoadScene only records index 0. The first frame ends by building the scene and calling
        // Awake, and the second runs Start and the first Update, so every script has started
        // before state is read.
        SceneManager.scenes = new List<Action> { build };
        SceneManager.LoadScene(0);
        SceneManager.frame();
        SceneManager.frame();
    }

    // Presses the button whose onClick names the handler, then plays until the fight is over.
    public static bool press(string handler)
    {
        // Only public instance methods declared on UiManager itself match, so an inherited member
        // such as StartCoroutine, like an unknown name, gives false.
        MethodInfo method = typeof(UiManager).GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null) return false;
        method.Invoke(ui, null);
        // Returns true even when neither panel opened within the time limit.
        run(() => ui.winpanel.activeSelf || ui.losepanel.activeSelf);
        return true;
    }

    // Runs frames until done, or for at most two minutes of game time.
    public static void run(Func<bool> done)
    {
        // At 0.02 s a frame this is at most 6000 frames; the do-while runs one frame even if done
        // already holds.
        float end = Time.time + 120;
        do SceneManager.frame(); while (Time.time < end && !done());
    }

    /// <summary>
    /// Matches the declared type exactly, so build and state both follow UiManager's public fields:
    /// a new GameObject field is created by build and listed by state while active.
    /// </summary>
    static FieldInfo[] fields<T>() => typeof(UiManager).GetFields().Where(field => field.FieldType == typeof(T)).ToArray();

    public static string state()
    {
        var panels = fields<GameObject>().Where(field => ((GameObject)field.GetValue(ui)).activeSelf).Select(field => field.Name);
        return $"coins {ui.money.text} | price {ui.damagemoney.text} | {ui.damagelvl.text} | {ui.LevelText.text} | {string.Join(" ", panels)} | enemy health {MonoBehaviour.FindObjectOfType<enemyCtrl>().health}";
    }

    static GameObject make(string name, float y = 0, GameObject parent = null, bool active = true)
    {
        // The parent is set before the position, so y is a world height: a view made at -4 under
        // the player at -2 gets localPosition y -2.
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(0, y, 0);
        made.SetActive(active);
        return made;
    }

    static void build()
    {
        make("gamemanager").AddComponent<gamemanager>();
        SoundManager sound = make("SoundManager").AddComponent<SoundManager>();
        // Each AudioSource sits on a child named after its sound, the name SoundManager.Play
        // searches for.
        sound.sounds = new[] { "btnlvl", "hit", "enemhit", "win", "playerhit", "lose" }.Select(name => make(name, 0, sound.gameObject).AddComponent<AudioSource>()).ToArray();
        make("ADManager").AddComponent<ADManager>();

        GameObject player = make("player", -2);
        player.AddComponent<Animator>();
        for (int i = 0; i < 7; i++) make("view" + i, -4, player);

        string[] labels = { "knife", "axe", "spear" };
        weaponCtr weapons = make("weaponCtr").AddComponent<weaponCtr>();
        weapons.pickerWheel = make("PickerWheel").AddComponent<PickerWheel>();
        weapons.pickerWheel.wheelPieces = labels.Select(label => new WheelPiece { Label = label }).ToArray();
        // Templates stay inactive at the root, and weaponCtr instantiates the drawn one under
        // itself.
        weapons.weapons = labels.Select(label => make(label, 0, null, false)).ToArray();
        foreach (GameObject weapon in weapons.weapons)
        {
            weapon.tag = "wapoen";
            weapon.AddComponent<Collider>();
        }

        // Far enough up that a fight at level 1 and damage level 1 is won before the enemy arrives.
        enemyCtrl enemy = make("enemy", 50).AddComponent<enemyCtrl>();
        // As a trigger, the enemy makes a touching weapon raise OnTriggerEnter; a test sets it
        // false to take the OnCollisionEnter path instead.
        enemy.gameObject.AddComponent<Collider>().isTrigger = true;
        // Made before healthbar and effectwin, so these are the enemy's children 0 to 4 in that
        // order.
        for (int i = 0; i < 5; i++) make("enemy" + i, 50, enemy.gameObject, false).AddComponent<Animator>();
        enemy.imghealth = make("healthbar", 50, enemy.gameObject).AddComponent<Image>();
        enemy.effectwin = make("effectwin", 50, enemy.gameObject, false);
        enemy.playerpos = enemy.mnplayer = player;

        make("camera", -6).AddComponent<camFollow>().mnplayer = player;

        UiManager manager = make("UiManager").AddComponent<UiManager>();
        // Only startpanel begins active, which gives the start screen.
        foreach (FieldInfo field in fields<GameObject>()) field.SetValue(manager, make(field.Name, 0, null, field.Name == "startpanel"));
        foreach (FieldInfo field in fields<Text>()) field.SetValue(manager, make(field.Name).AddComponent<Text>());
        manager.dmgupeffect = make("dmgupeffect").AddComponent<ParticleSystem>();
    }
}
