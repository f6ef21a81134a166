/*
 * Static helpers shared by the client. ws holds the one socket that LoadingControl.Start creates.
 * The dialog and loading helpers work through LoadingControl.instance, so they need that object to
 * have run Awake. The rest format text, build avatar paths and report platform details.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class App
{
    public static GameSocket ws;

    public static void trace(string msg, string color = "")
    {
        Debug.Log(msg);
    }

    /// <summary>
    /// Puts msg into the client dialog, shows the dialog, plays its "DialogAnim" state and hides
    /// the loading screen.
    /// </summary>
    public static void showErr(string msg, bool showBtnRetry = false, bool exitApp = false)
    {
        LoadingControl.instance.errorText.text = msg;
        LoadingControl.instance.clientDialog.SetActive(true);
        LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
        LoadingControl.instance.loadingScene.SetActive(false);
    }

    public static void showLoading(bool show)
    {
        LoadingControl.instance.loadingScene.SetActive(show);
    }

    public static string formatMoney(string money)
    {
        // Groups thousands with commas whatever the device culture, so "1234567" becomes
        // "1,234,567". Text that is not an integer makes long.Parse throw.
        return long.Parse(money).ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string formatNickName(string text, int max)
    {
        // Cuts to max characters and appends "...", so ("abcdef", 3) gives "abc...". A text of max
        // characters or fewer is returned unchanged.
        return text.Length > max ? text.Substring(0, max) + "..." : text;
    }

    public static string getAvatarLink2(string avatar, int id)
    {
        // "12" becomes "avatar/12.png". Anything starting with "http" is returned as is.
        return avatar.StartsWith("http") ? avatar : "avatar/" + avatar + ".png";
    }

    public static IEnumerator loadImg(Image image, string link, bool isOwner = false, bool overrideObj = false)
    {
        // Waits one frame, then assigns a placeholder sprite named after the link. overrideObj
        // chooses overrideSprite, which an Image shows in place of sprite while it is set.
        yield return null;
        Sprite sprite = ViewKit.sprite(link);
        if (overrideObj)
        {
            image.overrideSprite = sprite;
        }
        else
        {
            image.sprite = sprite;
        }
    }

    public static string getDevicePlatform()
    {
        return Application.platform.ToString();
    }

    public static string getVersion()
    {
        return Application.version;
    }

    public static string getProvider()
    {
        return "bribetra";
    }
}
