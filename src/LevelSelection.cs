/*
 * Fills two parallel UI text arrays for 24 levels with a record and the player's best each time
 * the object is enabled. A PlayerPrefs flag picks the mode, with time attack taking precedence
 * over color mode. A stored record of zero or less falls back to the built-in tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Fallback move records shared by color and default modes; index i belongs to level i+1.
    /// </summary>
    private int[] Record = new int[] {10,13,13,14,13,14,14,17,17,21,19,23,20,19,28,22,18,25,23,25,25,25,25,25};
    private int[] TimeRecord = new int[] {150, 160, 170, 180, 180, 180, 200, 210, 220, 230, 230, 230, 240, 250, 260, 270, 270, 270, 280, 290, 300, 300, 300, 300};
    public Text[] WorldRecordTxt;
	public Text[] YourBestTxt;

    void OnEnable () {
		for (int i = 0; i < 24; i++) {

			if (PlayerPrefs.GetInt("TimeAttack") > 0) {		//Time Attack

                // Keys are 1-based, so i = 0 reads TimeRecord1; a missing key reads as 0 and shows
                // the fallback.
                if (PlayerPrefs.GetInt("TimeRecord" + (i+1)) <= 0) {
                    WorldRecordTxt[i].text = "" + TimeRecord[i] + " s";
                } else {
                    WorldRecordTxt[i].text = "" + PlayerPrefs.GetInt("TimeRecord" + (i+1)) + " s";
                }
				YourBestTxt[i].text = "" + PlayerPrefs.GetInt("TimeBestMoves" + (i + 1)) + " s";

			} else if (PlayerPrefs.GetInt("isColorMode") > 0) {
				
				if (PlayerPrefs.GetInt("ColorRecord" + (i+1)) <= 0) {
					WorldRecordTxt[i].text = "" + Record[i];
				} else {
					WorldRecordTxt[i].text = "" + PlayerPrefs.GetInt("ColorRecord" + (i+1));
				}

				YourBestTxt[i].text = "" + PlayerPrefs.GetInt("ColorBestMoves" + (i + 1));					

			} else {
				
				if (PlayerPrefs.GetInt("Record" + (i+1)) <= 0) {
					WorldRecordTxt[i].text = "" + Record[i];
				} else {
					WorldRecordTxt[i].text = "" + PlayerPrefs.GetInt("Record" + (i+1));
				}

				YourBestTxt[i].text = "" + PlayerPrefs.GetInt("BestMoves" + (i + 1));					

			}

        }
	}

    void Update(){
        
    }

}
