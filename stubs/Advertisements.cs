// Stand-in for the rewarded-video plugin: it plays no video and calls back that each one was
// watched to the end, naming itself as the advertiser.
using UnityEngine.Events;

public class Advertisements
{
    public static Advertisements Instance { get; } = new Advertisements();

    public void ShowRewardedVideo(UnityAction<bool, string> CompleteMethod)
    {
        CompleteMethod(true, nameof(Advertisements));
    }
}
