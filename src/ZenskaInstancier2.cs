/*
 * Spawns prefabs from Resources under the pointer transform, picking each by index from a path
 * table filled in Start; Escape reloads "mainscene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZenskaInstancier2 : MonoBehaviour
{
    string[] Odeca;
    public Transform pointer;

    // Start is called before the first frame update
    void Start()
    {
        Odeca = new string[40];
        LoadOdeca();

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("mainscene");
        }
    }

    public void SpawnInstance(int i)
    {
        // Exactly one of the two entry points spawns, depending on GameManager.control.Kontrole.
        if(!GameManager.control.Kontrole)
        {
            SpawnOdeca(i);
        }
    }

    public void SpawnInstanceDrag(int i)
    {
        if(GameManager.control.Kontrole)
        {
            SpawnOdeca(i);
        }
    }

    void SpawnOdeca(int i)
    {
        // An index outside 0–39 throws before anything is loaded.
        Instantiate(Resources.Load(Odeca[i], typeof(GameObject)), pointer);
    }

    void LoadOdeca()
    {
        // haljina paths take indices 0–22, tasna 23–34, ogrlica 35–37 and naocare 38–39, exactly
        // filling all 40 slots.
        for(int i = 1; i < 24; i++)
        {
        Odeca[i-1] = "Zenska2/haljina" + i;
        }
        for(int i = 1; i < 13; i++)
        {
        Odeca[i+22] = "Zenska2/tasna" + i;
        }
        for(int i = 1; i < 4; i++)
        {
        Odeca[i+34] = "Zenska2/ogrlica" + i;
        }
         for(int i = 1; i < 3; i++)
        {
        Odeca[i+37] = "Zenska2/naocare" + i;
        }
    }

}
