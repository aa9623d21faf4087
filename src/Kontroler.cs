/*
 * Moves this object to the mouse's world position each frame and uses it as a pointer for items
 * tagged Haljine or Torbe, in one of two ways chosen by GameManager.control.Kontrole. When
 * Kontrole is false, an item touched while the button is held becomes the pointer's only child. On
 * release that item goes to its slot under Zenskatrans, or it is destroyed if the pointer is off
 * any Zenska-tagged collider. When Kontrole is true, touching an item moves it between Kontejner
 * and its slot.
 */
using UnityEngine;

public class Kontroler : MonoBehaviour
{
    /// <summary>
    /// Parent for items that are not worn when Kontrole is true; items moved here are also sent
    /// back to their recorded start position.
    /// </summary>
    public GameObject Kontejner;
    /// <summary>
    /// Child 0 is the slot for Haljine items and child 1 the slot for Torbe items; the code treats
    /// a child count of 1 as an occupied slot.
    /// </summary>
    public GameObject Zenskatrans;

    /// <summary>
    /// True while the pointer overlaps a Zenska-tagged collider; it is set only while the button is
    /// held, and both setting and clearing happen only when Kontrole is false.
    /// </summary>
    bool Zenska;
    bool Pressed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The z is set to 0 so the pointer stays in the plane of the sprites, whatever depth the
        // conversion returns.
        Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousepos.x, mousepos.y, 0);

        if (GameManager.control.Kontrole == false)
        {
            if (Input.GetMouseButton(0))
            {
                Pressed = true;
            }
            else
            {
                Pressed = false;
            }
            if (Input.GetMouseButtonUp(0) && transform.childCount != 0)
            {
                if (Zenska == false)
                {
                    Destroy(transform.GetChild(0).gameObject);
                }
                else if (Zenska == true)
                {
                    if (transform.GetChild(0).tag == "Haljine")
                    {
                        // A count of 1 means the slot already holds an item, which is destroyed so
                        // the new one replaces it.
                        if (Zenskatrans.transform.GetChild(0).childCount == 1)
                        {
                            Destroy(Zenskatrans.transform.GetChild(0).GetChild(0).gameObject);
                        }
                        // The item is moved to ZenskiPozicija first; assigning parent keeps world
                        // position, so it stays there after reparenting.
                        transform.GetChild(0).GetComponent<Odeca>().GetToZenska();
                        transform.GetChild(0).transform.parent = Zenskatrans.transform.GetChild(0).transform;
                    }
                    else if (transform.GetChild(0).tag == "Torbe")
                    {
                        if (Zenskatrans.transform.GetChild(1).childCount == 1)
                        {
                            Destroy(Zenskatrans.transform.GetChild(1).GetChild(0).gameObject);
                        }
                        transform.GetChild(0).GetComponent<Odeca>().GetToZenska();
                        transform.GetChild(0).transform.parent = Zenskatrans.transform.GetChild(1).transform;
                    }
                }

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (GameManager.control.Kontrole == false)
        {
            if (Pressed)
            {
                if (col.gameObject.tag == "Haljine" && gameObject.transform.childCount < 1)
                {
                    col.gameObject.transform.parent = gameObject.transform;

                }
                else if (col.gameObject.tag == "Torbe" && gameObject.transform.childCount < 1)
                {
                    col.gameObject.transform.parent = gameObject.transform;

                }
                if (col.gameObject.tag == "Zenska")
                {
                    Zenska = true;
                }
            }
        }
        else if (col.gameObject.tag == "Haljine" || col.gameObject.tag == "Torbe")
        {
            // With Kontrole true, an item in Kontejner is put on and one already in a slot is
            // taken off, so each touch switches it.
            if (col.gameObject.transform.parent == Kontejner.transform)
            {

                if (col.gameObject.tag == "Haljine")
                {
                    if (Zenskatrans.transform.GetChild(0).childCount == 1)
                    {
                        // The slot's current item is sent back to its start position and to
                        // Kontejner instead of being destroyed.
                        Zenskatrans.transform.GetChild(0).GetChild(0).GetComponent<Odeca>().GetToOrigin();
                        Zenskatrans.transform.GetChild(0).GetChild(0).parent = Kontejner.transform;
                    }
                    col.gameObject.GetComponent<Odeca>().GetToZenska();
                    col.gameObject.transform.parent = Zenskatrans.transform.GetChild(0).transform;
                }
                else if (col.gameObject.tag == "Torbe")
                {
                    if (Zenskatrans.transform.GetChild(1).childCount == 1)
                    {
                        Zenskatrans.transform.GetChild(1).GetChild(0).GetComponent<Odeca>().GetToOrigin();
                        Zenskatrans.transform.GetChild(1).GetChild(0).parent = Kontejner.transform;
                    }

                    col.gameObject.GetComponent<Odeca>().GetToZenska();
                    col.gameObject.transform.parent = Zenskatrans.transform.GetChild(1).transform;
                }
            }
            else if (col.gameObject.transform.parent == Zenskatrans.transform.GetChild(0).transform || col.gameObject.transform.parent == Zenskatrans.transform.GetChild(1).transform)

            {
                col.gameObject.GetComponent<Odeca>().GetToOrigin();
                col.gameObject.transform.parent = Kontejner.transform;
            }
        }
    }

    /// <summary>
    /// Repeats the pickup on each physics step, so an item already under the pointer when the
    /// button goes down is still grabbed; unlike Enter, it never sets Zenska.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (GameManager.control.Kontrole == false)
        {
            if (Pressed)
            {
                if (col.gameObject.tag == "Haljine" && gameObject.transform.childCount < 1)
                {
                    col.gameObject.transform.parent = gameObject.transform;

                }
                else if (col.gameObject.tag == "Torbe" && gameObject.transform.childCount < 1)
                {
                    col.gameObject.transform.parent = gameObject.transform;
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (GameManager.control.Kontrole == false)
        {
            if (col.gameObject.tag == "Zenska")
            {
                Zenska = false;
            }
        }
    }
}
