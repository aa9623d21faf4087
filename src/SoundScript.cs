/*
 * Keeps the settings sliders and labels in step with GameManager.control's audio values. Start
 * loads the stored volumes into the sliders, and Update copies slider values back every frame and
 * refreshes the ON/OFF labels. The toggle buttons flip a flag and then save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundScript : MonoBehaviour
{
    public Slider MusicSl;
    public Text MusicText;
    public Slider SoundSl;
    public Text SoundText;
    // Start is called before the first frame update
    void Start()
    {
        MusicSl.value = GameManager.control.MuzikaVolume;
        SoundSl.value = GameManager.control.ZvukVolume;
    }

    // Update is called once per frame
    void Update()
    {
        GameManager.control.MuzikaVolume = MusicSl.value;
        GameManager.control.ZvukVolume = SoundSl.value;
        if (GameManager.control.ImaMuzika == true)
        {
            MusicText.text = "Music : ON";
        }
        else
        {
            MusicText.text = "Music : OFF";
        }
        if (GameManager.control.ImaZvuk == true)
        {
            SoundText.text = "Sound : ON";
        }
        else
        {
            SoundText.text = "Sound : OFF";
        }
    }
    /// <summary>
    /// Save runs before SetMuzika, so the stored state includes the flag just flipped and any
    /// slider changes made so far.
    /// </summary>
    public void Saveit()
    {
        GameManager.control.Save();
        GameManager.control.SetMuzika();
    }
    public void MusicButton()
    {
        GameManager.control.ImaMuzika = !GameManager.control.ImaMuzika;
        Saveit();
    }
    public void ZvukButton()
    {
        GameManager.control.ImaZvuk = !GameManager.control.ImaZvuk;
        Saveit();
    }    
}
