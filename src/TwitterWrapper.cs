/*
 * Shares a score message, a store link and a composed image to the Twitter Android app. ShareScore
 * saves the image as a PNG, gets a content URI for it and sends everything in an ACTION_SEND
 * intent.
 */
using UnityEngine;
using Spine;
using System.IO;

public class TwitterWrapper
{
  public delegate Texture2D GetImageDelegate();
  public delegate string GetLinkDelegate();
  public delegate string GetMessageDelegate();

  public static GetMessageDelegate GetMessage;
  public static GetImageDelegate GetImage;
  public static GetLinkDelegate GetLink;

  [Button.Action]
  public static void TweetAction(Button button, string param)
  {
    // The three providers are set in ImageComposer.Start, which must run before this action.
    ShareScore(GetMessage(), GetLink(), GetImage());
  }

  public static void ShareScore(string text, string url, Texture2D image)
  {
    text = text + " " + url;

    // Every share overwrites the same file in persistent storage.
    File.WriteAllBytes(Application.persistentDataPath + "/tweet_image.png", image.EncodeToPNG());

    using AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
    using AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
    // Sets the intent to that one app's package, so no app chooser is shown.
    intentObject.Call<AndroidJavaObject>("setPackage", "com.twitter.android");

    using AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    using AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

    // Another app may read the private file only through a content URI that the intent grants it
    // (a file URI makes startActivity throw); Plugins/Android/Share.androidlib declares the provider.
    using AndroidJavaObject file = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/tweet_image.png");
    using AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
    using AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".share", file);
    intentObject.Call<AndroidJavaObject>("addFlags", 1); // Intent.FLAG_GRANT_READ_URI_PERMISSION

    // The wildcard type allows the intent to carry both the text and the image stream.
    intentObject.Call<AndroidJavaObject>("setType", "*/*");
    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

    currentActivity.Call("startActivity", intentObject);
  }

}
