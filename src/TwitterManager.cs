/*
 * Opens the Twitter web intent in a browser, with the text URL-escaped as the tweet.
 */
using System.Security.Cryptography;
using UnityEngine;

public class TwitterManager
{
    public static void Tweet(string text)
    {
        Application.OpenURL ("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL (text));
    }


}
