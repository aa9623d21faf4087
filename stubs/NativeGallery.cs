// Replacement for the NativeGallery plug-in (the phone's photo gallery): an album is a folder
// under the gallery root, persistentDataPath/Gallery.
using UnityEngine;

public static class NativeGallery
{
    public static void SaveImageToGallery(Texture2D image, string album, string filename)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, filename), image.EncodeToPNG());
        Debug.Log("saved " + Path.Combine(folder, filename));
    }
}
