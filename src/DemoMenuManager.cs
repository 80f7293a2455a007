/*
 * Shows and hides four menu panels with a fade. Each open method activates its panel and plays
 * "FadeIn" on the Animator of the panel's first child. Each close method plays "FadeOut" and
 * starts a coroutine that waits 0.2 seconds, deactivates the panel and then calls
 * SubMenuOpenNClose on the shared MenuInputs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemoMenuManager : MonoBehaviour
{

	public GameObject _palettes;
	public GameObject _localMultip;
	public GameObject _OnlineMultip;
	public GameObject _ColorgameMode;
	public MenuInputs Mymenuscript;

	void Start()
	{
		// Replaces any inspector value with the MenuInputs on the scene object named
		// "MenuManager"; every close coroutine calls through this reference.
		Mymenuscript = GameObject.Find("MenuManager").GetComponent<MenuInputs>();
	}

	public void palettes()
	{
		_palettes.SetActive(true);
		_palettes.transform.GetChild(0).GetComponent<Animator>().Play("FadeIn");
	}

	public void Palatersoff()
	{
		// The panel stays active until the coroutine fires so the fade-out clip can play;
		// deactivating it here would cut the clip off.
		_palettes.transform.GetChild(0).GetComponent<Animator>().Play("FadeOut");
		StartCoroutine(PalettesMessageOff());
	}

	IEnumerator PalettesMessageOff()
	{
		// This 0.2 second delay gives FadeOut time to play before the panel is hidden; all four
		// close coroutines use the same value.
		yield return new WaitForSeconds(0.2f);
		_palettes.SetActive(false);
		Mymenuscript.SubMenuOpenNClose();
	}

	public void localMultip()
	{
		_localMultip.SetActive(true);
		_localMultip.transform.GetChild(0).GetComponent<Animator>().Play("FadeIn");
	}

	public void localMultipoff()
	{
		_localMultip.transform.GetChild(0).GetComponent<Animator>().Play("FadeOut");
		StartCoroutine(LocalMultipMessageOff());
	}

	IEnumerator LocalMultipMessageOff()
	{
		yield return new WaitForSeconds(0.2f);
		_localMultip.SetActive(false);
		Mymenuscript.SubMenuOpenNClose();
	}

	public void OnlineMultip()
	{
		_OnlineMultip.SetActive(true);
		_OnlineMultip.transform.GetChild(0).GetComponent<Animator>().Play("FadeIn");
	}

	public void OnlineMultipOff()
	{
		_OnlineMultip.transform.GetChild(0).GetComponent<Animator>().Play("FadeOut");
		StartCoroutine(OnlineMultipMessageOff());
	}

	IEnumerator OnlineMultipMessageOff()
	{
		yield return new WaitForSeconds(0.2f);
		_OnlineMultip.SetActive(false);
		Mymenuscript.SubMenuOpenNClose();
	}

	public void ColorGameMode()
	{
		_ColorgameMode.SetActive(true);
		_ColorgameMode.transform.GetChild(0).GetComponent<Animator>().Play("FadeIn");
	}

	public void ColorGameModeoff()
	{
		_ColorgameMode.transform.GetChild(0).GetComponent<Animator>().Play("FadeOut");
		StartCoroutine(ColorGameModeMessageOff());
	}

	IEnumerator ColorGameModeMessageOff()
	{
		yield return new WaitForSeconds(0.2f);
		_ColorgameMode.SetActive(false);
		Mymenuscript.SubMenuOpenNClose();
	}

}
