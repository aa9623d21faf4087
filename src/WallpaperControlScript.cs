/*
 * Sets one chosen sprite on both background Images so the two stay matched.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallpaperControlScript : MonoBehaviour
{
    public Image Back1;
    public Image Back2;

    public void SetBackground(Sprite img)
    {
        Back1.sprite = img;
        Back2.sprite = img;
    }
}
