/*
 * Gives a spawned item tagged Haljine or Torbe its own equip behaviour and two stored positions
 * that Kontroler also uses. Start finds the Zenska-tagged object and takes its child 0 and child 1
 * as the slots for Haljine and Torbe. When Kontrole is false, any trigger contact equips an item
 * that is not in a slot, and the pointer touching an equipped item destroys it. When Kontrole is
 * true, the item follows the pointer while held. On release it is equipped if it overlaps the
 * Zenska object and destroyed otherwise.
 */
using UnityEngine;

public class Odeca : MonoBehaviour
{

    Vector3 original;
    public Vector3 OffsetFix;
    public Vector3 ZenskiPozicija;
    Transform TorbeChild;
    Transform OdecaChild;
    bool Zenska;
    bool Pressed;
    bool CanEquip = true;

    // Start is called before the first frame update
    void Start()
    {
        TorbeChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(1).transform;
        OdecaChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(0).transform;

        // An item created under the Player-tagged pointer is shifted by OffsetFix before original
        // is recorded, so GetToOrigin returns it to the shifted spot.
        if (transform.parent.tag == "Player")
        {
            transform.position += OffsetFix;
        }
        original = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.control.Kontrole == true)
        {
            if (Input.GetMouseButton(0))
            {
                Pressed = true;
            }
            else
            {
                Pressed = false;
            }

            // GetMouseButton is already false in the release frame, so Pressed is false here and
            // the equip decision rests on Zenska.
            if (Input.GetMouseButtonUp(0))
            {
                if (Zenska == true && Pressed == false)
                {
                    if (this.gameObject.tag == "Torbe")
                    {
                        // The sound plays only when the item changes slot, not when it is dropped
                        // back onto the one it already occupies.
                        if (transform.parent != TorbeChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                        transform.parent = TorbeChild;
                        // The reparented item is the last child, so with more than one child,
                        // index 0 is the older item, which is removed.
                        if (TorbeChild.childCount > 1)
                        {
                            Destroy(TorbeChild.GetChild(0).gameObject);
                        }
                    }
                    else if (this.gameObject.tag == "Haljine")
                    {
                        if (transform.parent != OdecaChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }

                        transform.parent = OdecaChild;
                        if (OdecaChild.childCount > 1)
                        {
                            Destroy(OdecaChild.GetChild(0).gameObject);
                        }
                    }
                    GetToZenska();
                }
                else
                {
                    Destroy(this.gameObject);
                }
            }
        }

    }
    void EquipStuff(Collider2D col)
    {
        // An item not in a slot is equipped on contact with any collider when Kontrole is false;
        // the collider itself is not checked.
        if (transform.parent != OdecaChild && transform.parent != TorbeChild)
        {
            if (GameManager.control.Kontrole == false)
            {
                if (this.gameObject.tag == "Haljine" )
                {
                    this.gameObject.transform.parent = OdecaChild;
                    if (OdecaChild.childCount > 1)
                    {
                        Destroy(OdecaChild.GetChild(0).gameObject);
                    }
                    GetToZenska();

                }
                else if (this.gameObject.tag == "Torbe")
                {
                    this.gameObject.transform.parent = TorbeChild;
                    if (TorbeChild.childCount > 1)
                    {
                        Destroy(TorbeChild.GetChild(0).gameObject);
                    }
                    GetToZenska();
                }
            }
        }
        else if (transform.parent == OdecaChild || transform.parent == TorbeChild)
        {
            if (GameManager.control.Kontrole == false)
            {
                if (col.gameObject.tag == "Player")
                {
                    Destroy(this.gameObject);
                }
            }
        }
        if (GameManager.control.Kontrole == true)
        {
            if (col.gameObject.tag == "Zenska")
            {
                Zenska = true;
            }
            if (col.gameObject.tag == "Player" && Pressed == true)
            {
                // The item attaches to the pointer only while the button is held and the pointer
                // carries nothing.
                if (col.gameObject.transform.childCount < 1)
                {
                    this.gameObject.transform.parent = col.transform;
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        EquipStuff(collision);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        EquipStuff(collision);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zenska")
        {
            Zenska = false;
        }
    }
    /// <summary>
    /// Both methods write world positions; callers that then set the parent rely on parent
    /// assignment keeping world position.
    /// </summary>
    public void GetToOrigin()
    {
        transform.position = original;
    }
    public void GetToZenska()
    {
        transform.position = ZenskiPozicija;
    }
}
