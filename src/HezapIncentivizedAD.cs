/*
 * Fetches an incentivized ad at start and grants a reward when one is watched to the end. The
 * reward depends on the tag passed to the last ad shown.
 */
using UnityEngine;

public class HezapIncentivizedAD : MonoBehaviour {

    public string temp;
    // Use this for initialization
    void Start ()
    {
        Heyzap.HZIncentivizedAd.Fetch();

        Heyzap.HZIncentivizedAd.AdDisplayListener adListener = delegate (string adState, string adTag)
        {
            // "gm" adds 100 to cash and "bstr" adds 2 boosts; any other tag grants nothing.
            if (adState.Equals("incentivized_result_complete"))
            {
                if(temp == "gm")
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                }
                else if(temp == "bstr")
                {
                    PlayerPrefs.SetInt("boosts", PlayerPrefs.GetInt("boosts")+ 2);
                }
            }
            else if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the ad
            }
        };
        Heyzap.HZIncentivizedAd.SetDisplayListener(adListener);
    }

    // Update is called once per frame
    void Update () {
	
	}
	public void ShowMediationIncentivisedVideoAd(string id)
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
            // The tag is stored only when an ad was available to show.
            temp = id;
        }

    }
}
