/*
 * Spawns one of fourteen Resources prefabs under pointer through the spawn method that matches
 * GameManager.control.Kontrole, and loads mainscene when Escape is pressed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ZenskaInstancier1 : MonoBehaviour
{
    string[] Odeca;
    void Start()
    {
        Odeca = new string[14];
        LoadOdeca();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("mainscene");
        }
    }
    /// <summary>
    /// Two entry points for buttons; each spawns only in its own mode, so a call in the other mode
    /// does nothing.
    /// </summary>
    public void SpawnInstance(int i)
    {

        if (GameManager.control.Kontrole == false)
        {
            SpawnOdeca(i);
        }
    }
    public void SpawnInstanceDrag(int i)
    {
        if (GameManager.control.Kontrole == true)
        {
            SpawnOdeca(i);
        }
    }
    public Transform pointer;
    void SpawnOdeca(int i)
    {
        // Valid indices are 0 to 13, and the path is relative to a Resources folder.
        Instantiate(Resources.Load(Odeca[i], typeof(GameObject)), pointer);
    }
    void LoadOdeca()
    {
        // Entries 8 to 13 are torba1 to torba6 in order.
        Odeca[0] = "Zenska1/bordokupaci";
        Odeca[1] = "Zenska1/cvetnahaljina";
        Odeca[2] = "Zenska1/bordohaljina";
        Odeca[3] = "Zenska1/haljinazuta";
        Odeca[4] = "Zenska1/kupacicrni";
        Odeca[5] = "Zenska1/kupacicrven";
        Odeca[6] = "Zenska1/kupacit";
        Odeca[7] = "Zenska1/kupacituf";
        Odeca[8] = "Zenska1/torba1";
        Odeca[9] = "Zenska1/torba2";
        Odeca[10] = "Zenska1/torba3";
        Odeca[11] = "Zenska1/torba4";
        Odeca[12] = "Zenska1/torba5";
        Odeca[13] = "Zenska1/torba6";
    }
}
