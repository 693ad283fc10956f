/*
 * Holds named arrays of transforms, materials, textures and colors under a static instance, with
 * name lookups that return the first match, or log and return null.
 */
using UnityEngine;

public class PortZasobnik : MonoBehaviour
{
	// KOMPONENTY
	[Space]
	public Transform[] transform;
	public Material[] material;
	public Texture[] texture;
	public Color[] color;

	public static PortZasobnik instance;

	[Space, Multiline]
	public string popis = string.Empty;

	public Transform VratTransform(string jmeno)
	{
		foreach (var item in transform)
			if (item.name == jmeno)
				return item;

		Debug.Log("<color=red>Transform nebyl nalezen</color>");
		return null;
	}

	public Texture VratTexture(string jmeno)
	{
		foreach (var item in texture)
			if (item.name == jmeno)
				return item;

		Debug.Log("<color=red>Transform nebyl nalezen</color>");
		return null;
	}

	void Awake()
	{
		// The field named transform hides Component.transform, so base.transform reaches the
		// object's own Transform; only a root object is kept across scene loads.
		if (base.transform.parent == null)
			DontDestroyOnLoad(gameObject);

		instance = this;
	}
}
