// Stand-in for the game's native Android/WeChat side (not the real one): it keeps what it is given
// and answers every share as sent ("Success") through the callback.
using System;

public static class GameDelegateNative
{
    public static byte[] lastImage;
    public static bool lastImageIsShare;
    public static string lastPKMatchId;
    public static bool lastPKToOneFriend;

    public static void SendImageToWechat(byte[] img, int length, bool isShare, Action<string> onResult)
    {
        lastImage = img == null ? null : img[..Math.Min(length, img.Length)];
        lastImageIsShare = isShare;
        if (onResult != null) onResult("Success");
    }

    public static void SendWeiXinPK(string pkMatchId, bool toOneFriend, Action<string> onResult)
    {
        lastPKMatchId = pkMatchId;
        lastPKToOneFriend = toOneFriend;
        if (onResult != null) onResult("Success");
    }
}
