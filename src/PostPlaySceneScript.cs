/*
 * Loads the scene named mainscene while Escape is held, and lets UI buttons load any scene by
 * name.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PostPlaySceneScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            LoadScene("mainscene");
        }
    }
    public void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }
}
