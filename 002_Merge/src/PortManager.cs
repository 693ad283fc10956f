/*
 * Applies one configured change when Proved is called: it activates zobraz objects and deactivates
 * schovej objects. When a PortZasobnik instance exists, it also activates objekt and assigns
 * texture number textureIndex to every listed MeshRenderer and RawImage. Setting aktivni false
 * makes Proved do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0429

public class PortManager : MonoBehaviour
{
	[Space(20), Header("[ Port Zasobnik ]"), Space, Range(0, 10)]
	public int textureIndex;

	[Space]
	public string popis = string.Empty;

	[Space]
	public bool aktivni = true;


	// MESH
	[Header("Mesh")]
	public List<GameObject> objekt = new List<GameObject>();
	public List<MeshRenderer> meshRenderer = new List<MeshRenderer>();

	// GUI
	[Header("GUI")]
	public List<RawImage> rawImage = new List<RawImage>();

	// LOKALNI VIDITELNOST
	[Space(20), Header("[ Lokalni Viditelnost ]"), Header("Zobraz")]
	public List<GameObject> zobraz = new List<GameObject>();
	[Header("Schovej")]
	public List<GameObject> schovej = new List<GameObject>();

	// INICIALIZACE DEAKTIVACE
	public static bool initDeaktivace = false;

	/// <summary>
	/// The visibility lists are handled even without PortZasobnik, skipping null entries; only the
	/// mesh and texture steps need its instance.
	/// </summary>
	public void Proved()
	{
		if (aktivni == false) return;

		// VIDITELNOST
		// Zobrazovani

		foreach (var item in zobraz)
			if (item != null)
				item.SetActive(true);

		// Skryvani

		foreach (var item in schovej)
			if (item != null)
				item.SetActive(false);


		// ZMENA MESHE

		if (PortZasobnik.instance != null)
		{
			if (objekt.Count > 0)
				foreach (var item in objekt)
					item.SetActive(true);
		}

		// ZMENA TEXTURY

		if (PortZasobnik.instance != null)
		{
			// Mesh
			if (meshRenderer.Count > 0)
				foreach (var item in meshRenderer)
					item.material.mainTexture = PortZasobnik.instance.texture[textureIndex];

			// GUI
			if (rawImage.Count > 0)
				foreach (var item in rawImage)
				{
					item.gameObject.SetActive(true);
					// textureIndex must be a valid index into PortZasobnik.texture; the Inspector
					// range 0 to 10 is not checked against the array length.
					item.texture = PortZasobnik.instance.texture[textureIndex];
				}
		}
	}
}
