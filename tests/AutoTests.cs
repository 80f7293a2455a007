using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class AutoTests
{
	static void Auto (int seed)
	{
		Start ("Menu", seed);
		Do ("press MenuManager OnAutoClick", "wait 0.1");
	}

	[Fact]
	public void PlanesTurnGemsAreCollectedAndTheObstacleEndsTheGame ()
	{
		Auto (11);
		Do ("wait 5.5");
		Assert.Equal ("2", GameObject.FindWithTag ("Plane").name);
		Assert.Equal (8, CubesMoved ());
		GameObject gem = GameObject.Find ("Gem(Clone)");
		Assert.True (Near (new Vector3 (11f, 1f, 0f), gem.transform.position));
		Do ("wait 3.7", "tap 2", "wait 1");
		Assert.Equal (1, Pref ("Gems"));
		Assert.False (gem.activeInHierarchy);
		Do ("wait 4");
		Assert.Equal ("1", GameObject.Find ("Gem(Clone)").transform.GetChild (1).GetComponent<TextMesh> ().text);
		Do ("tap 1", "wait 1");
		Assert.True (Popup ("GameOver").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Do ("press Manager OnRestartClick", "wait 0.1");
		Assert.Equal (("Level1_1", 1f), (Host.Scene, Time.timeScale));
		Assert.False (Popup ("GameOver").activeSelf);
	}

	[Fact]
	public void NextWalksThroughTheAutoLevelsBackToTheMenuAndBackReturns ()
	{
		Auto (1);
		foreach (string scene in new[] { "Level1_2", "Level1_3", "Level2_1", "Level2_2", "Level2_3", "Level3_1", "Level3_2", "Menu" }) {
			Do ("press Manager OnNextClick", "wait 0.1");
			Assert.Equal (scene, Host.Scene);
		}
		Assert.True (Popup ("LevelPanel").activeSelf);
		Auto (1);
		Do ("tap 2", "wait 1", "tap 1", "wait 1");
		Assert.Equal (0f, Time.timeScale);
		Do ("press Manager OnBackClick", "wait 0.1");
		Assert.Equal (("Menu", 1, 1f), (Host.Scene, Pref ("FromMenu"), Time.timeScale));
	}

	[Fact]
	public void OnlyThePlayerOnItsOwnLayerEndsTheGameAtTheObstacle ()
	{
		Auto (1);
		GameObject obstacle = GameObject.Find ("Obstacle"), body = new GameObject ("Body") { tag = "Player", layer = 17 };
		body.transform.position = obstacle.transform.position;
		body.AddComponent<BoxCollider> ();
		Do ("wait 0.1");
		Assert.False (Popup ("GameOver").activeSelf);
		Assert.Equal (8, obstacle.layer);
		body.layer = 15;
		Do ("wait 0.1");
		Assert.Equal (0, obstacle.layer);
		body.layer = 0;
		Do ("wait 0.1");
		Assert.True (Popup ("GameOver").activeSelf);
	}

	[Fact]
	public void NoPlaneInTheLevelDataListForThePlayersTileTurns ()
	{
		for (int grid = 1; grid <= 3; grid++) {
			int n = grid + 2;
			XDocument data = XDocument.Load (typeof (GameManager).Assembly.GetManifestResourceStream ("LevelData" + grid + ".xml"));
			int[][] lists = data.Descendants ("pos").Select (p => p.Elements ("object").Select (o => (int)o).ToArray ()).ToArray ();
			Assert.Equal (n * n, lists.Length);
			for (int tile = 1; tile <= n * n; tile++)
				Assert.Equal (new[] { (tile - 1) / n + 1, n + (tile - 1) % n + 1, 6 / n + 1, n + 6 % n + 1 }, lists[tile - 1]);
		}
		Auto (2);
		Do ("tap 2", "wait 1");
		for (int turn = 0; turn < 10; turn++) {
			Do ("wait 5");
			Assert.Contains (GameObject.FindWithTag ("Plane").name, new[] { "2", "6" });
		}
	}
}
