/*
 * Holds inspector feature switches, published through the static Instance set in Awake; if
 * ResetPlayerPrefs is on, Awake also deletes every stored PlayerPref.
 */
using UnityEngine;

public class FeaturesController : MonoBehaviour {
 
	public bool enableFriends;
	public bool enableChallenges;
	public bool enableSceneLevelsUI;
    public bool UnlockedAllLevels;
    public bool ResetPlayerPrefs;


    public static FeaturesController Instance { get; private set; }


    void Awake()
    {
        Instance = this; 

        if (this.ResetPlayerPrefs)
            PlayerPrefs.DeleteAll();
    }
 
}
