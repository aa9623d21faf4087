/*
 * Handlers for settings buttons that load scenes, show the control and sound panels, and store the
 * control mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsControl : MonoBehaviour
{
    public GameObject PanelControl;
    public GameObject PanelSound;
    public void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }
    public void OpenControlsSettings()
    {
        PanelControl.SetActive(true);
    }
    public void OpenSoundSettings(bool open)
    {
        PanelSound.SetActive(open);
    }
    /// <summary>
    /// Stores Kontrole, the mode flag read by the spawners and item scripts, saves it through
    /// GameManager and closes the panel.
    /// </summary>
    public void SetControls(bool k)
    {
        GameManager.control.Kontrole = k;
        GameManager.control.Save();
        PanelControl.SetActive(false);
    }
    public void OpenURL()
    {
        Application.OpenURL("https://privacy.example/website/blank-page");
    }
}
