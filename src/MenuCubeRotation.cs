/*
 * Turns on touch planes one at a time at random for a menu animation. Start fixes the level at 3,
 * which selects a pool of TotalCount[2] = 10 planes and saves PlayerPos[2] = 5 as CurrentIndex.
 * SetParent then waits mytime seconds, enables one random plane's CubeAnim, tags it "Plane" and
 * starts itself again, so a plane is activated every mytime seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuCubeRotation : MonoBehaviour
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
		PlayerPrefs.SetInt("CurrentLevel", 3);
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

}
