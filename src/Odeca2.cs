/*
 * Applies the same equip rules as Odeca to more item tags, each with its own slot under the
 * Zenska-tagged object: Haljine at child 0, Torbe at 1, Nakit at 2 and Naocare at 3. Start caches
 * these slots, and GameManager.control.Kontrole then picks one of two ways to equip. With Kontrole
 * false, trigger contact equips an unworn item at once, and the pointer touching a worn item
 * destroys it. With Kontrole true, the item rides on the pointer while the button is held. On
 * release it is equipped if it overlaps the Zenska object and destroyed if not.
 */
using UnityEngine;

public class Odeca2 : MonoBehaviour
{

    /// <summary>
    /// World position recorded once in Start, after any OffsetFix shift; GetToOrigin restores it.
    /// </summary>
    Vector3 original;
    public Vector3 OffsetFix;
    /// <summary>
    /// World position an equipped item is moved to by GetToZenska.
    /// </summary>
    public Vector3 ZenskiPozicija;
    Transform TorbeChild;
    Transform OdecaChild;
    Transform NakitChild;
    Transform NaocareChild;
    Transform KosaChild;
    /// <summary>
    /// Set while overlapping the Zenska-tagged collider, but EquipStuff sets it only when Kontrole
    /// is true; the exit handler clears it in either mode.
    /// </summary>
    bool Zenska;
    bool Pressed;
    bool CanEquip = true;

    // Start is called before the first frame update
    void Start()
    {
        TorbeChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(1).transform;
        OdecaChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(0).transform;
        NakitChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(2).transform;
        NaocareChild = GameObject.FindGameObjectWithTag("Zenska").transform.GetChild(3).transform;
        // Items instantiated under the Player-tagged pointer are shifted by OffsetFix, and the
        // shifted spot becomes original.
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

            // Every Odeca2 runs this check on release, so in this mode each such item not
            // overlapping the Zenska object is destroyed.
            if (Input.GetMouseButtonUp(0))
            {
                // In the release frame GetMouseButton is false, so Pressed was just cleared and
                // only Zenska decides between equipping and destroying.
                if (Zenska == true && Pressed == false)
                {
                    if (this.gameObject.tag == "Torbe")
                    {
                        // The sound plays only when the item moves into a slot it was not already
                        // in.
                        if (transform.parent != TorbeChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                        transform.parent = TorbeChild;
                        // Reparenting appends the item last, so if the slot now has two children,
                        // the one at index 0 is the previous item and is removed; Destroy takes
                        // effect at the end of the frame.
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
                    else if (this.gameObject.tag == "Naocare")
                    {
                        if (transform.parent != NaocareChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }

                        transform.parent = NaocareChild;
                        if (NaocareChild.childCount > 1)
                        {
                            Destroy(NaocareChild.GetChild(0).gameObject);
                        }
                    }
                    else if (this.gameObject.tag == "Nakit")
                    {
                        if (transform.parent != NakitChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }

                        transform.parent = NakitChild;
                        if (NakitChild.childCount > 1)
                        {
                            Destroy(NakitChild.GetChild(0).gameObject);
                        }
                    }
                    else if (this.gameObject.tag == "Kosa")
                    {
                        if (transform.parent != KosaChild)
                        {
                            GetComponent<AudioSource>().Play();
                        }

                        transform.parent = KosaChild;
                        if (KosaChild.childCount > 1)
                        {
                            Destroy(KosaChild.GetChild(0).gameObject);
                        }
                    }
                    // After the slot is chosen, the item is moved to ZenskiPozicija; assigning
                    // parent kept its world position, so this sets where it ends up.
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
        // When Kontrole is false, a contact with any collider equips an unworn item; the collider
        // is not checked.
        if (transform.parent != OdecaChild && transform.parent != TorbeChild && transform.parent != NakitChild && transform.parent != NaocareChild)
        {
            if (GameManager.control.Kontrole == false)
            {
                if (this.gameObject.tag == "Haljine")
                {
                    // For example, a Haljine item touching anything is moved under child 0 and to
                    // ZenskiPozicija in the same step.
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
                else if (this.gameObject.tag == "Nakit")
                {
                    this.gameObject.transform.parent = NakitChild;
                    // A count above one means a jewellery item was already there, and the oldest is
                    // removed.
                    if (NakitChild.childCount > 1)
                    {
                        Destroy(NakitChild.GetChild(0).gameObject);
                    }
                    GetToZenska();

                }
                else if (this.gameObject.tag == "Naocare")
                {
                    this.gameObject.transform.parent = NaocareChild;
                    // A count above one means glasses were already there, and the oldest pair is
                    // removed.
                    if (NaocareChild.childCount > 1)
                    {
                        Destroy(NaocareChild.GetChild(0).gameObject);
                    }
                    GetToZenska();
                }
                else if (this.gameObject.tag == "Kosa")
                {
                    this.gameObject.transform.parent = KosaChild;
                    if (KosaChild.childCount > 1)
                    {
                        Destroy(KosaChild.GetChild(0).gameObject);
                    }
                    GetToZenska();
                }
            }
        }
        else if (transform.parent == OdecaChild || transform.parent == TorbeChild || transform.parent == NakitChild || transform.parent == NaocareChild)
        {
            // An item worn in the dress, bag, jewellery or glasses slot is destroyed when the
            // pointer touches it.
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
            // While held, the item becomes the pointer's child only if the pointer carries
            // nothing, so one item is dragged at a time.
            if (col.gameObject.tag == "Player" && Pressed == true)
            {
                if (col.gameObject.transform.childCount < 1)
                {
                    this.gameObject.transform.parent = col.transform;
                }
            }
        }
    }
    /// <summary>
    /// Enter and Stay both go to EquipStuff, so the checks repeat on every physics step while the
    /// overlap lasts.
    /// </summary>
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
    /// GetToOrigin and GetToZenska write world positions and leave the parent unchanged.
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
