/*
 * Saves the texture as Screenshot.png in the persistent data path, replacing any earlier file, and
 * opens the Android share intent with that path and the message.
 */
using UnityEngine;
using System.IO;

public class ShareManager : MonoSingleton<ShareManager>
{
    void Awake()
    {
    }

    public void ShareImage(Texture2D image, string message)
    {
        var _bytes = image.EncodeToPNG();
        var _path = Application.persistentDataPath + "/Screenshot.png";

        File.WriteAllBytes(_path, _bytes);

        Prime31.EtceteraAndroid.shareWithNativeShareIntent(message, "Check it out!", null, _path);
    }
}
