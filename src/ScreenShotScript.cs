/*
 * Captures this object's camera into a resWidth by resHeight image, shows it as a sprite on
 * ShareAbleObject and saves it to the device gallery through NativeGallery. A capture starts
 * either from TakeHiResShot, which sets a flag that LateUpdate turns into a CaptureHiResShot
 * coroutine, or from TakeHiResScreen, which runs the same steps at once. Share then passes the
 * last file name and a message to NativeShare.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScreenShotScript : MonoBehaviour
{
    public int resWidth = 680;
    public int resHeight = 1000;
    /// <summary>
    /// Set by TakeHiResShot and cleared at the start of CaptureHiResShot, so each request yields
    /// one capture.
    /// </summary>
    bool takeHiResShot = false;
    Camera cam;
    /// <summary>
    /// Width and height are ignored; the name is a fixed prefix plus the current local time to the
    /// second.
    /// </summary>
    public static string ScreenShotName(int width, int height)
    {

        return "LightningScreenshot" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
    }
    public GameObject ShareAbleObject;
    string filename;
    public GameObject Flash;
    string FullSharePath;
    Sprite spr;
    // Start is called before the first frame update
    void Start()
    {
        cam = gameObject.GetComponent<Camera>();
    }
    public bool HiResShotRequested()
    {
        return takeHiResShot;
    }
    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }
    void LateUpdate()
    {

        if (takeHiResShot)
        {
            // The coroutine's only yield is at its end, so the whole capture runs inside this
            // LateUpdate call.
            StartCoroutine(CaptureHiResShot());
        }
    }
    IEnumerator CaptureHiResShot()
    {
        takeHiResShot = false;
        Debug.Log("Started Taking ScreenShot");
        Flash.SetActive(true);
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        // Pointing the camera at rt and calling Render draws one frame off-screen at the chosen
        // size rather than the screen's.
        cam.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        cam.Render();
        // ReadPixels copies from the active RenderTexture, so rt must be active before the read.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        // Detaching rt lets the camera draw to the screen again before rt is destroyed.
        cam.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        filename = ScreenShotName(resWidth, resHeight);
        FullSharePath = "/storage/emulated/0/GarderobaShots/" + filename + ".png";
        Texture2D sprTexture = new Texture2D(resWidth, resHeight, TextureFormat.RGBAFloat, false);
        // LoadImage replaces the texture size with the PNG's size, so the size given in the
        // constructor is overwritten.
        sprTexture.LoadImage(bytes);
        sprTexture.Apply();
        // The previous sprite's texture is destroyed before a new one replaces it, so repeated
        // captures do not pile up textures.
        if (spr != null)
        {
            Destroy(spr.texture);
        }
        // A pivot of (1,1) puts the sprite's origin at its top-right corner, and 100 pixels map to
        // one world unit.
        spr = Sprite.Create(sprTexture, new Rect(0, 0, sprTexture.width, sprTexture.height), new Vector2(1, 1), 100);
        ShareAbleObject.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = spr;
        ShareAbleObject.SetActive(true);
        NativeGallery.SaveImageToGallery(sprTexture, "AmazingGirlsShots", filename + ".png");
        takeHiResShot = false;
        Debug.Log("Ended ScreenShot");
        yield return null;

    }
    /// <summary>
    /// Runs the same steps as CaptureHiResShot, but at once in the caller's frame instead of from
    /// LateUpdate.
    /// </summary>
    public void TakeHiResScreen()
    {
        takeHiResShot = false;
        Debug.Log("Started Taking ScreenShot");
        Flash.SetActive(true);
        RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 24);
        cam.targetTexture = renderTexture;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        cam.Render();
        RenderTexture.active = renderTexture;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        cam.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors
        Destroy(renderTexture);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        filename = ScreenShotName(resWidth, resHeight);
        FullSharePath = "/storage/emulated/0/GarderobaShots/" + filename + ".png";
        Texture2D sprTexture = new Texture2D(900, 1320, TextureFormat.RGBAFloat, false);
        sprTexture.LoadImage(bytes);
        sprTexture.Apply();
        if (spr != null)
        {
            Destroy(spr.texture);
        }
        spr = Sprite.Create(sprTexture, new Rect(0, 0, sprTexture.width, sprTexture.height), new Vector2(1, 1), 100);
        ShareAbleObject.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = spr;
        ShareAbleObject.SetActive(true);
        NativeGallery.SaveImageToGallery(sprTexture, "AmazingGirlsShots", filename+".png");
        takeHiResShot = false;
        Debug.Log("Ended ScreenShot");
    }
    public void Share()
    {
        NativeShare.Share("Dress up amazing girls!  https://play.google.com/store/apps/details?id=com.bramebex.dressup", "/storage/emulated/0/DCIM/AmazingGirlsShots/"+ filename + ".png", string.Empty, string.Empty, "image/png");
    }
}
