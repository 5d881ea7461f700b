/*
 * Moves the camera each frame. It keeps its starting offset from the weaponCtr object and flies
 * the weapon upward while the weapon's go flag is set. Once wincamEffect is on, it turns toward
 * the player instead.
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{
    bool offsetcheck;
    Vector3 offset;

    public bool wincamEffect;

    public GameObject mnplayer;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        Transform target = FindObjectOfType<weaponCtr>().transform;

        if (!offsetcheck) {
            offsetcheck = true;
            // Captured once on the first Update, so this offset holds for the rest of the scene.
            offset = transform.position - target.position;
        }
        if (FindObjectOfType<weaponCtr>().go)
        {
            target.Translate(Vector3.up * 30 * Time.deltaTime);
        }

        if (wincamEffect) {
            transform.LookAt(mnplayer.transform);
            // A factor of 20*deltaTime closes about a third of the gap per frame at 60 fps, moving
            // toward the player's child at index 6.
            transform.position = Vector3.Lerp(transform.position, mnplayer.transform.GetChild(6).position, 20 * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, target.position + offset, 20 * Time.deltaTime);
        }

      
    }
}
