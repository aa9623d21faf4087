// Stand-in for the NativeShare plug-in (the phone's share sheet): prints what would be shared.
using UnityEngine;

public static class NativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mimeType)
    {
        Debug.Log("share \"" + body + "\" file " + filePath + " url " + url + " subject " + subject + " type " + mimeType);
    }
}
