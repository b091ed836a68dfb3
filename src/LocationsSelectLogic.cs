/*
 * Builds a per-location summary from ProgressManager's saved level data and opens the chosen
 * location. Start syncs the audio flags from settings and enters the menu state. It then calls the
 * virtual ResetInfo, so a subclass can fill its UI right after the numbers are computed.
 * Zero-based location index k maps to pack k+1, both when filling LocationsInfo and in
 * SelectLocation.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocationsSelectLogic : MonoBehaviour {
    

    /// <summary>
    /// Entry k describes pack k+1. ResetInfo grows the list as needed and overwrites each field of
    /// the entries it fills.
    /// </summary>
    public List<LocationInfo> LocationsInfo = new List<LocationInfo>();

    //Check level for unlock or not lock
    public class LocationInfo {
        public	bool

        isOpen;

        public int
        maxStars,
        currentStars,
        maxCups,
        currentCup,
        progress;
    }

    

    public void Start() {
		Audio.soundEnabled = ProgressManager.instance.settings.isSound;
		Audio.musicEnabled = ProgressManager.instance.settings.isMusic;
		if (!Audio.isBackgroundMusicPlaying) Audio.PlayBackgroundMusic("music_interface");
		GameManager.instance.OnStateChange(GameManager.gameState.Menu);



		ResetInfo ();

        ProgressManager.instance.levels.isTurnire = false;


    }


    public virtual void ResetInfo()
    {

	
        // Pack 0 is skipped. With five packs this fills entries 0 to 3 for packs 1 to 4.
        for (int i = 1; i < ProgressManager.instance.levels._pack.Length; i++)
        {
            if (LocationsInfo.Count < i + 1)
            {
                LocationsInfo.Add(new LocationInfo());
            }

            // Pack 1 counts as open even when its saved flag is false.
            LocationsInfo[i - 1].isOpen = ProgressManager.instance.levels.Pack(i).isOpen || i == 1;


            LocationsInfo[i - 1].maxStars = 12;
            LocationsInfo[i - 1].maxCups = 12;
            
            // Each completed mission adds one star, and each first place below adds one cup.
            LocationsInfo[i - 1].currentStars = 0;
            for (int j = 0; j < ProgressManager.instance.levels.Pack(i)._level.Length; j++)
            {
                if (ProgressManager.instance.levels.Pack(i).Level(j).isMissionWin)
                {
                    LocationsInfo[i - 1].currentStars++;
                }
            }
            LocationsInfo[i - 1].currentCup = 0;
            for (int j = 0; j < ProgressManager.instance.levels.Pack(i)._level.Length; j++)
            {
                if (ProgressManager.instance.levels.Pack(i).Level(j).isFirstPlace)
                {
                    LocationsInfo[i - 1].currentCup++;
                }
            }

			
			int currentLevel = 0;

			for (int j = 0; j < ProgressManager.instance.levels.Pack(i)._level.Length; j++) {
				if (ProgressManager.instance.levels.Pack (i).Level (j).isComplete) {
					currentLevel++;
				}
			}
			// Progress is stars plus cups over a fixed total of 24 (12 each), truncated. For
			// example, 6 stars and 3 cups give 9 / 24 * 100 = 37.5, stored as 37.
			LocationsInfo[i - 1].progress = (int)((LocationsInfo[i - 1].currentCup + LocationsInfo[i - 1].currentStars) / 24f * 100f);

        }
    }

	public virtual void SelectLocation(int p)
	{
			// The zero-based location becomes a one-based pack number, and play resumes at that
			// pack's last available level.
			ProgressManager.instance.levels.active_pack = (byte)(p+1);
			ProgressManager.instance.levels.active_level = ProgressManager.instance.levels.GetLastAvailableLevelInPack(p+1);
			GameManager.instance.LoadLevel ("Levels");
	}

}
