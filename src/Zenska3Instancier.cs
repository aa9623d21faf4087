/*
 * Spawns items from a table of Resources paths as children of pointer, with one spawn method for
 * each value of GameManager.control.Kontrole, and returns to mainscene on Escape. Start fills the
 * table once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Zenska3Instancier : MonoBehaviour
{
    string[] Odeca;
    // Start is called before the first frame update
    void Start()
    {
        Odeca = new string[31];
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
    /// Buttons can call both methods, but only the one matching the current mode spawns anything.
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
        // If pointer is tagged Player, Odeca's Start shifts the new item by OffsetFix.
        Instantiate(Resources.Load(Odeca[i], typeof(GameObject)), pointer);
    }
    void LoadOdeca()
    {
        Odeca[0] = "Zenska3/CrnaHaljina1";
        Odeca[1] = "Zenska3/CrnaHaljina2";
        Odeca[2] = "Zenska3/CrvenaHaljina";
        Odeca[3] = "Zenska3/Kupaci1";
        Odeca[4] = "Zenska3/LjubicastaHaljina";
        Odeca[5] = "Zenska3/LjubicastaHaljina2";
        Odeca[6] = "Zenska3/NarRozeHaljina";
        Odeca[7] = "Zenska3/PicaHaljina";
        Odeca[8] = "Zenska3/RozeHaljina";
        Odeca[9] = "Zenska3/RozikastaHaljina";
        Odeca[10] = "Zenska3/SarenaHaljina";
        Odeca[11] = "Zenska3/TufneRozeHaljina";
        Odeca[12] = "Zenska3/VrloNarandzasta";
        // The loops fill the rest: i=1..8 gives indices 13 to 20 for torba1 to torba8, then 21 to
        // 26 hold ogrlica1 to ogrlica6 and 27 to 29 hold naocare1 to naocare3.
        for (int i = 1; i < 9; i++)
        {
            Odeca[i + 12] = "Zenska3/Torbe/torba" + i;

        }
        for (int i = 1; i < 7; i++)
        {
            Odeca[i + 20] = "Zenska3/Acc/ogrlica" + i;
        }
        for (int i = 1; i < 4; i++)
        {
            Odeca[i + 26] = "Zenska3/Acc/naocare" + i;
        }
    }
}
