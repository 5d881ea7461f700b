/*
 * Controls the enemy. It activates one child as the enemy for the current level, walks it toward
 * the player and takes weapon damage on either collision or trigger. It then plays the hit, win or
 * lose sequence. setlvl derives health and damage from gamemanager. After each hit the weaponCtr
 * is sent back and its wheel respun, while hitone and foronetime keep reactions and endings from
 * overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyCtrl : MonoBehaviour
{
    bool hitone;

    public float mainhealth = 100f, waepondamage = 10f;
    public Image imghealth;
    public float health;
    weaponCtr wctr;
    public GameObject mainenemy;

    public int enemnumber;

    public GameObject playerpos;

    public GameObject effectwin;

    public GameObject mnplayer;

    // Start is called before the first frame update
    void Start()
    {
        
      
        // The last two children are never picked. With 5 children, levels 0 to 2 use the child
        // with the same index, and level 3 or higher picks at random from 0 to 2, since the int
        // Range excludes its upper bound.
        if (gamemanager.instance.getLevel() > transform.childCount - 3 )
        {
            enemnumber = Random.Range(0, transform.childCount - 2);
        }
        else {
            enemnumber = gamemanager.instance.getLevel();

        }
        mainenemy = transform.GetChild(enemnumber).gameObject;

        mainenemy.SetActive(true);
        wctr = FindObjectOfType<weaponCtr>();

        setlvl();

    }
    bool foronetime;
    public bool goforplayer;

  
    void Update()
    {
        if (goforplayer) { 
          transform.position = Vector3.MoveTowards(transform.position, playerpos.transform.position, 1.8f*Time.deltaTime);
        }

        // MoveTowards lands exactly on the target, so this turns true on arrival. The coroutine is
        // then started every frame, and foronetime lets only the first one act.
        if (Vector3.Distance(transform.position, playerpos.transform.position) <= 0)
        {
            StartCoroutine(losegame());
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "wapoen") {
            print("wapeon");
            health -= waepondamage;

            // At level 0 and damage level 0, health 100 and damage 10 give 0.9 after the first
            // hit, so ten hits kill.
            float fillamount = health / mainhealth;

            if (fillamount > 0)
            {
                imghealth.fillAmount = fillamount;
            }
            else
            {
                imghealth.fillAmount = 0;
                StartCoroutine(wingame());

            }


            if (!hitone)
            {
                StartCoroutine(hitenem());
            }

            // Clearing go stops camFollow from flying the weapon any further.
            FindObjectOfType<weaponCtr>().go = false;
           

        }
    }
    public IEnumerator hitenem() {
        yield return new WaitForSeconds(.1f);
        for (int i = 0; i < wctr.transform.childCount; i++)
        {

            Destroy(wctr.transform.GetChild(i).gameObject);
        }
       





        // Several hits within the first 0.1 s can each start this coroutine, because hitone is set
        // only after the wait; this check lets just one of them react.
        if (imghealth.fillAmount > 0 && !hitone)
        {
            print("hit");
            SoundManager.instance.Play("hit");
            SoundManager.instance.Play("enemhit");
            hitone = true;
            goforplayer = false;
            mainenemy.GetComponent<Animator>().Play("hit");
            // The enemy pauses for 1 s and walks again, then the weapon is sent back for 0.5 s
            // before the wheel spins again.
            yield return new WaitForSeconds(1);


            goforplayer = true;
            mainenemy.GetComponent<Animator>().Play("walk");
            FindObjectOfType<weaponCtr>().backtopos = true;
            yield return new WaitForSeconds(.5f);
            hitone = false;
            FindObjectOfType<weaponCtr>().backtopos = false;
            wctr.startspinwheel();
        }

    }
    /// <summary>
    /// Same cleanup and weapon return as hitenem, without the enemy's hit reaction or sounds.
    /// </summary>
    public IEnumerator justback() {
        yield return new WaitForSeconds(.1f);
        for (int i = 0; i < wctr.transform.childCount; i++)
        {
            
            Destroy(wctr.transform.GetChild(i).gameObject);
        }






        if (imghealth.fillAmount > 0)
        {
            FindObjectOfType<weaponCtr>().backtopos = true;
            yield return new WaitForSeconds(.5f);
            FindObjectOfType<weaponCtr>().backtopos = false;
            wctr.startspinwheel();

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "wapoen")
        {
            health -= waepondamage;

            float fillamount = health / mainhealth;


            if (fillamount > 0)
            {
                imghealth.fillAmount = fillamount;
            }
            else
            {
                imghealth.fillAmount = 0;
                StartCoroutine(wingame());

            }


            if (!hitone) {
                StartCoroutine(hitenem());
            }

            FindObjectOfType<weaponCtr>().go = false;
        }
    }
    IEnumerator wingame() {

        // foronetime is shared with losegame, so whichever ending starts first blocks the other.
        if (!foronetime)
        {
            goforplayer = false;
            foronetime = true;
            SoundManager.instance.Play("hit");
            SoundManager.instance.Play("enemhit");
            mainenemy.GetComponent<Animator>().Play("die");
            yield return new WaitForSeconds(1);

            SoundManager.instance.Play("win");

            FindObjectOfType<camFollow>().wincamEffect = true;
            mnplayer.GetComponent<Animator>().Play("dance");
            effectwin.SetActive(true);
            // The integer Random.Range gives a reward of 1000 to 1999 coins.
            gamemanager.instance.setcoin(gamemanager.instance.getcoin() + Random.Range(1000, 2000));
            yield return new WaitForSeconds(2);

            FindObjectOfType<UiManager>().winpanel.SetActive(true);
        }
        // This sits outside the guard: the first run gets here after its 3 s of waits, and later
        // runs get here at once.
        ADManager._instance.showInsert();


    }
    public void setlvl() {

        // Level index 2 gives 300 health, and damage level index 1 gives 20 damage, so that
        // pairing takes 15 hits.
        health = mainhealth = 100 * (gamemanager.instance.getLevel() + 1);

        waepondamage = 10 * (gamemanager.instance.getdamage() + 1);

    }
    IEnumerator losegame() {


        if (!foronetime)
        {
            foronetime = true;
            // Attack plays first, the player-hit sound follows 0.5 s later, the player dies after
            // another 0.5 s, and the lose panel shows 3.5 s after that.
            mainenemy.GetComponent<Animator>().Play("attack");
            
            yield return new WaitForSeconds(.5f);
            SoundManager.instance.Play("playerhit");
            yield return new WaitForSeconds(.5f);
          
            mnplayer.GetComponent<Animator>().Play("die");
            SoundManager.instance.Play("lose");
            yield return new WaitForSeconds(3.5f);
            FindObjectOfType<UiManager>().losepanel.SetActive(true);
            ADManager._instance.showInsert();
        }

    }
}
