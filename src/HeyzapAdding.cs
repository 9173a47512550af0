using Heyzap;
using UnityEngine;

/// <summary>
/// Asks the ad network for an ad when the pause menu restarts a race.
/// </summary>
public class HeyzapAdding : MonoBehaviour
{
    void showads()
    {
        HZInterstitialAd.Show();
    }
}
