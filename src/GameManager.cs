using UnityEngine;

/// <summary>
/// Holds the settings for every scene. The first one becomes control and survives scene loads,
/// reading back what Save stored; any later one destroys itself.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager control;

    public bool Kontrole;
    public float MuzikaVolume;
    public float ZvukVolume;
    public bool ImaMuzika;
    public bool ImaZvuk;

    void Awake()
    {
        if (control == null)
        {
            control = this;
            DontDestroyOnLoad(gameObject);
            Load();
            SetMuzika();
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void Save()
    {
        PlayerPrefs.SetInt("Kontrole", Kontrole == true ? 1 : 0);
        PlayerPrefs.SetFloat("MuzikaVolume", MuzikaVolume);
        PlayerPrefs.SetFloat("ZvukVolume", ZvukVolume);
        PlayerPrefs.SetInt("ImaMuzika", ImaMuzika == true ? 1 : 0);
        PlayerPrefs.SetInt("ImaZvuk", ImaZvuk == true ? 1 : 0);
        PlayerPrefs.Save();
    }
    void Load()
    {
        // Nothing saved yet means tap controls, with music and sound on at full volume.
        Kontrole = PlayerPrefs.GetInt("Kontrole", 0) == 1;
        MuzikaVolume = PlayerPrefs.GetFloat("MuzikaVolume", 1);
        ZvukVolume = PlayerPrefs.GetFloat("ZvukVolume", 1);
        ImaMuzika = PlayerPrefs.GetInt("ImaMuzika", 1) == 1;
        ImaZvuk = PlayerPrefs.GetInt("ImaZvuk", 1) == 1;
    }
    /// <summary>
    /// The music plays from the AudioSource on this object.
    /// </summary>
    public void SetMuzika()
    {
        AudioSource muzika = GetComponent<AudioSource>();
        muzika.volume = MuzikaVolume;
        muzika.mute = ImaMuzika == false;
    }
}
