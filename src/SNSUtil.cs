/*
 * Shares a post through SocialConnector built from a "Level N" prefix for the first uncleared
 * stage, left out when every stage is cleared, followed by the message and the iOS store address.
 */
using UnityEngine;

public class SNSUtil : SingletonMono<SNSUtil>
{

    /// <summary>
    /// Twitterにシェアする
    /// </summary>
    public static void TwitterShare()
    {
        string level = string.Empty;
        if(PPPlayerPrefs.GetStageNotClearLevel() != 0)
        {
            level = "Level " + PPPlayerPrefs.GetStageNotClearLevel();
        }

        SocialConnector.Share(level + Config.SNS_MESSAGE + Config.IOS_STORE_URL);
		
    }
}
