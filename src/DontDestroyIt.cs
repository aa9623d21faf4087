using UnityEngine;

/// <summary>
/// Keeps the click sound alive across scene loads. The first one becomes ddol; any later one
/// destroys itself.
/// </summary>
public class DontDestroyIt : MonoBehaviour
{
    public static DontDestroyIt ddol;

    void Awake()
    {
        if (ddol == null)
        {
            ddol = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// The click plays from the AudioSource on this object, at the sound volume, only while sound
    /// is on.
    /// </summary>
    public void PlaySound()
    {
        if (GameManager.control.ImaZvuk == true)
        {
            AudioSource zvuk = GetComponent<AudioSource>();
            zvuk.volume = GameManager.control.ZvukVolume;
            zvuk.Play();
        }
    }
}
