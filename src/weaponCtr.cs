using UnityEngine;
using EasyUI.PickerWheelUI;

public class weaponCtr : MonoBehaviour
{
    public bool go, backtopos;
    public PickerWheel pickerWheel;
    // Inactive templates, one named after each wheel piece's Label.
    public GameObject[] weapons;
    Vector3 startpos;

    void Start()
    {
        startpos = transform.position;
    }

    void Update()
    {
        if (backtopos)
        {
            transform.position = Vector3.MoveTowards(transform.position, startpos, 200 * Time.deltaTime);
        }
    }

    public void startspinwheel()
    {
        pickerWheel.Spin(piece =>
        {
            // The copy keeps the template's "wapoen" tag and collider.
            Instantiate(System.Array.Find(weapons, weapon => weapon.name == piece.Label), transform).SetActive(true);
            go = true;
        });
    }
}
