/*
 * Runs the auto-play level. Start reads CurrentLevel, finds the top tiles by their numeric tags,
 * and seeds CurrentIndex from the level. It then starts two self-restarting five second loops.
 * CreateGem places a gem above a random tile when none exists. SetParent reloads the level XML
 * and, once the player has stopped touching, activates a random TouchPlane whose index is not one
 * of the four blocked positions read for the current index. The click handlers move between scenes
 * using the AutoLevels counter.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject[] TouchPlane;
	/// <summary>
	/// All three tables are indexed by CurrentLevel minus one, so it must be 1 to 5; at level 2
	/// there are 16 top tiles, 8 planes and a start index of 4.
	/// </summary>
	private int[] TopCount = {9,16,25,36,49 };
	private int[] TotalCount = {6,8,10,12,14 };
	private int[] PlayerPos = {3,4,5,6,7};
	private List<Dictionary<string, string>> levels = new List<Dictionary<string, string>>();

	int rand,level,val1,val2,val3,val4;
	public TextAsset LevelData;
	private Dictionary<string, string> values;
	public GameObject[] TopObj;

	public GameObject Gem;
	public Text GemsTxt,Leveltxt;

	private Vector3 offset = new Vector3(0,2,0);
	public AudioSource arc;
	public AudioClip ButtonClick;

	public AutoPlayerMovement pm;

	public GameObject GameOver;

	/// <summary>
	/// ShowGameOver sets timeScale to 0, so it is restored here in case this scene is entered after
	/// a game over.
	/// </summary>
	void OnEnable(){
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("isAuto", 1);
	}

	void Start () {

		Leveltxt.text = string.Empty + PlayerPrefs.GetInt ("AutoLevels");
		level = PlayerPrefs.GetInt ("CurrentLevel");
		TopObj = new GameObject[TopCount [level-1]];
		GemsTxt.text = string.Empty + PlayerPrefs.GetInt ("Gems");
		PlayerPrefs.SetInt ("CurrentIndex", PlayerPos [level - 1]);

		StartCoroutine (SetParent ());	
	
		for (int i=0; i<TopCount[level-1]; i++) {
			TopObj[i] = GameObject.FindGameObjectWithTag ((i+1).ToString());		
		}

		StartCoroutine (CreateGem ());

	}
	
	IEnumerator CreateGem(){
		yield return new WaitForSeconds(5);
		bool isUnique = false;
		int rand = 0;
		while (!isUnique) 
		{
			// Random.Range with ints excludes the upper bound, giving 0 to 8. The tile under the
			// current index and tile 6 are rejected, and the loop retries until another tile is
			// drawn.
			rand = Random.Range (0, 9);
			int curIndex = PlayerPrefs.GetInt("CurrentIndex");

			if(rand != (curIndex-1) && rand != 6){
				isUnique = true;
				if(GameObject.FindGameObjectWithTag("Gem") == null){
					Instantiate(Gem, TopObj[rand].transform.position + offset , Quaternion.identity);
				}
			}
		}
		StartCoroutine (CreateGem ());
	}

	void Update () {
		
	}

	IEnumerator SetParent(){
		yield return new WaitForSeconds(5);
		GetLevel ();
		bool isUnique = false;
		if (!pm.checkTouch) {
						while (!isUnique) {
								// With level 1 this draws 0 to 5 and retries until the value
								// differs from all four blocked indices; if those four cover every
								// index, the loop never ends.
								rand = Random.Range (0, TotalCount [level - 1]);
								if (rand != (val1) && rand != (val2) && rand != (val3) && rand != (val4)) {
										isUnique = true;
										TouchPlane [rand].SetActive (true);
					
										TouchPlane [rand].GetComponent<CubeAnim> ().enabled = true;
										TouchPlane [rand].gameObject.tag = "Plane";
										StartCoroutine (SetParent ());
								}
						}
				} else {
			StartCoroutine(SetParent());		
		} 
	
	}
	
	public void GetLevel(){

		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(LevelData.text);

		XmlNodeList posList = xmldoc.GetElementsByTagName("pos");
		
		foreach (XmlNode pos in posList)
		{
			
			XmlNodeList posContents = pos.ChildNodes;
			
			values = new Dictionary<string, string>();
			
			foreach (XmlNode node in posContents)
			{
				
				if (node.Name == "name") {
					// Each child key is added at most once per pos; Dictionary.Add throws
					// ArgumentException if a pos repeats name or a val entry.
					values.Add("name", node.InnerText);
				}
				if (node.Name == "object") {
					switch(node.Attributes["name"].Value){
						
					case "val1" :
						values.Add ("val1", node.InnerText);
						break;
						
					case "val2" :
						values.Add ("val2", node.InnerText);
						break;
						
					case "val3" :
						values.Add ("val3", node.InnerText);
						break;
						
					case "val4" :
						values.Add ("val4", node.InnerText);
						break;
						
					}
				}
				
			}
			
			levels.Add (values);
		}
		
		AssignPositions (levels);
		
	}
	
	void AssignPositions(List<Dictionary<string, string>> levels)
	{
		string[] strVal = new string[4];
		int i = PlayerPrefs.GetInt ("CurrentIndex");

		for (int j = 0; j < 4; j++) {
			// CurrentIndex is 1-based, so an index of 3 reads the third pos entry; a missing val
			// key leaves its string null and int.Parse then throws.
			levels[i-1].TryGetValue ("val"+(j + 1),out strVal[j]);		
		}

		val1 = int.Parse(strVal[0]);
		val2 = int.Parse(strVal[1]);
		val3 = int.Parse(strVal[2]);
		val4 = int.Parse(strVal[3]);

		// The XML stores 1-based plane numbers, and TouchPlane is 0-based, so a stored "3" blocks
		// index 2.
		val1 = val1 - 1;
		val2 = val2 - 1;
		val3 = val3 - 1;
		val4 = val4 - 1;
	
	}

	public void OnBackClick(){
		arc.PlayOneShot (ButtonClick);
		PlayerPrefs.SetInt ("FromMenu", 1);
		Application.LoadLevel ("Menu");
	}

	public void OnNextClick(){
		int NextLevel = PlayerPrefs.GetInt("AutoLevels");
				// AutoLevels 0–2 load Level1_1 to Level1_3, 3–5 load Level2_1 to Level2_3, and 6–7
				// load Level3_1 or Level3_2. For example, AutoLevels 4 saves 5 and loads Level2_2;
				// from 8 upward the menu is loaded instead.
				if (NextLevel < 3) {
			PlayerPrefs.SetInt("CurrentLevel",1);
				PlayerPrefs.SetInt("AutoLevels",NextLevel+1);
					Application.LoadLevel ("Level1_"+(NextLevel + 1));
				} else if (NextLevel >=3 && NextLevel < 6) {
			PlayerPrefs.SetInt("CurrentLevel",2);
				PlayerPrefs.SetInt("AutoLevels",NextLevel+1);
						Application.LoadLevel ("Level2_" + (NextLevel - 3 + 1));
				} else if (NextLevel >=6 && NextLevel < 8) {
			PlayerPrefs.SetInt("CurrentLevel",3);
				PlayerPrefs.SetInt("AutoLevels",NextLevel+1);
						Application.LoadLevel ("Level3_" + (NextLevel - 6 + 1));
				} else {
			PlayerPrefs.SetInt ("FromMenu", 1);
						Application.LoadLevel ("Menu");
				}
	}

	public void OnRestartClick(){
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ShowGameOver(){		
		Time.timeScale = 0;
		GameOver.SetActive (true);
	}
}
