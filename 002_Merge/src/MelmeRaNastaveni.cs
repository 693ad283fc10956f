/*
 * Holds the static baterka, zmenaPohledu and menuZobrazeno flags that the public Proved methods
 * toggle and MelmeRaManager.Start reads. After each scene load it disables its child canvases if
 * the active scene is listed in scenyBezGUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(VR_DontDestroy))]
public class MelmeRaNastaveni : MonoBehaviour
{
	[Tooltip("Canvas se deaktivuje v techto scenach. Musi byt na MelmeRaSDK - Nepovinne")]
	public string[] scenyBezGUI;
	/// <summary>
	/// Collected once in Awake; canvases on inactive or later-added children are not included.
	/// </summary>
	private Canvas[] cs;

	public static bool baterka;

	public static bool zmenaPohledu;

	public static bool menuZobrazeno = false;
	public static bool MenuZobrazeno
	{
		get
		{
			return menuZobrazeno;
		}
	}

	public static MelmeRaNastaveni instance;

	void Awake()
	{
		instance = this;
		cs = transform.GetComponentsInChildren<Canvas>();
		SceneManager.sceneLoaded += SchovejGUI;
	}

	public void ProvedZmenaPohledu()
	{
		zmenaPohledu = !zmenaPohledu;

		// Clears menuZobrazeno only at the end of the frame, so code later in this frame still
		// sees the menu as shown.
		StartCoroutine(MenuSchovano());

		print(zmenaPohledu ? "MCN: VR" : "MCN: AR");
	}

	public void ProvedSvetlo()
	{
		baterka = !baterka;

		StartCoroutine(MenuSchovano());

		print(baterka ? "MCN: Svetlo pusteno" : "MCN: Svetlo vypnuto");
	}

	public void ProvedMenuZobrazeno()
	{
		menuZobrazeno = !menuZobrazeno;

		print(menuZobrazeno ? "MCN: Menu zobrazeno" : "MCN: Menu schovano");
	}

	IEnumerator MenuSchovano()
	{
		yield return new WaitForEndOfFrame();
		menuZobrazeno = false;
	}

	private void SchovejGUI(Scene scene, LoadSceneMode mode)
	{
		if (scenyBezGUI.Length == 0) return;

		bool bezGUI = false;

		// Compares against the active scene, not the scene passed in by sceneLoaded.
		foreach (var item in scenyBezGUI)
			if (SceneManager.GetActiveScene().name == item)
				bezGUI = true;

		foreach (var canvas in cs)
			canvas.enabled = !bezGUI;
	}

	void OnDestroy()
	{
		menuZobrazeno = false;
		// sceneLoaded is static, so the handler must be removed here or it would keep running for
		// a destroyed object.
		SceneManager.sceneLoaded -= SchovejGUI;
	}
}
