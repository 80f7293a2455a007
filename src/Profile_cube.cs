/*
 * Activates touch planes one at a time at random, with the level fixed at 1. That level selects a
 * pool of TotalCount[0] = 6 planes and saves PlayerPos[0] = 3 as CurrentIndex. SetParent waits
 * mytime seconds, enables one plane's CubeAnim, tags it "Plane" and starts itself again.
 * OnNextClick sets FromMenu to 0 and loads the Menu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Profile_cube : MonoBehaviour
{

	public GameObject[] TouchPlane;
	int[] TotalCount = { 6, 8, 10, 12, 14 };
	int[] PlayerPos = { 3, 4, 5, 6, 7 };
	int rand;
	int level;
	int val1;
	int val2;
	int val3;
	int val4;
	public float mytime;

	void Start()
	{
		PlayerPrefs.SetInt("CurrentLevel", 1);
		level = PlayerPrefs.GetInt("CurrentLevel");
		PlayerPrefs.SetInt("CurrentIndex", PlayerPos[(level - 1)]);
		StartCoroutine(SetParent());
	}

	void Update()
	{
	}

	IEnumerator SetParent()
	{
		yield return new WaitForSeconds(mytime);
		bool isUnique = false;
		while (!isUnique)
		{
			rand = UnityEngine.Random.Range(0, TotalCount[(level - 1)]);
			// A draw that matches any of val1 to val4 loops back and draws again at once, without
			// another wait.
			if ((((rand != val1) && (rand != val2)) && (rand != val3)) && (rand != val4))
			{
				isUnique = true;
				TouchPlane[rand].SetActive(true);
				TouchPlane[rand].GetComponent<CubeAnim>().enabled = true;
				TouchPlane[rand].gameObject.tag = "Plane";
				StartCoroutine(SetParent());
			}
		}
	}

	public void OnNextClick()
	{
		PlayerPrefs.SetInt("FromMenu", 0);
		Application.LoadLevel("Menu");
	}

}
