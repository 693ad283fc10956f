/*
 * Makes one transform follow another each frame, copying position, rotation or both, either
 * instantly or by lerp. Start resolves the driving and driven transforms by tag or falls back to
 * this object. If no offset parent is given, the driven object serves as its own. On the first
 * active frame the offset parent snaps onto the driver while the driven child keeps its world
 * pose, so later copies keep that offset.
 */
using UnityEngine;

public class KopirujTransformaci : MonoBehaviour {

	[Space(10)]
	public string popis;

	[Header("Aktivace")]
	public bool aktivni;
	[Space(10)]
	public bool pozice = true;
	public bool rotace = true;

	[Tooltip("Plynule prechazi misto okamzite kopie hodnot")]
	[Space(10)]
	public bool lerp;

	[Range(0, 100)]
	public float lerpRychlost = 10;

	//----------

	[Header("Ridici objekt")]
	[Tooltip("Nekdy ho potrebuju teprve najit")]
	public bool najdiRidiciObjekt;

	public string ridiciObjektTag = "Player";

	[Tooltip("Pokud neni vyplnen, nastavi se soucasny")]
	public Transform ridiciObjekt;

	//----------

	[Header("Rizeny objekt")]
	public bool najdiRizenyObjekt;
	public string rizenyObjektTag = "Zbran";

	[Tooltip("Kdyz nenastavim pouzije se soucasny")]
	public Transform rizenyObjekt;

	[Tooltip("Nepovinne, ale skoci to pri zapinani (Parent rizeneho objektu)")]
	public Transform rizenyObjektOffset;

	//----------

	bool provedeno;

	void Start () 
	{
		ridiciObjekt = NastavObjekt (najdiRidiciObjekt, ridiciObjektTag, ridiciObjekt);
		rizenyObjekt = NastavObjekt (najdiRizenyObjekt, rizenyObjektTag, rizenyObjekt);

		if (rizenyObjektOffset == null)
			rizenyObjektOffset = rizenyObjekt;
	}

	#region Setup

	/// <summary>
	/// With tag search on and no match, this returns the given objekt, which may be null. Without
	/// search, a null objekt becomes this transform.
	/// </summary>
	Transform NastavObjekt (bool najdiPodleTagu, string tag, Transform objekt)
	{
		if (najdiPodleTagu)
		{
			GameObject objektHledany = GameObject.FindWithTag (tag);

			if (objektHledany != null)
				return objektHledany.transform;
		}
		else if (objekt == null)
			return transform;

		return objekt;
	}

	#endregion

	#region Main

	/// <summary>
	/// Moves the offset parent onto the driver, then restores the child's saved world pose. When
	/// both are the same transform, the restore undoes the move.
	/// </summary>
	void NastavOffsetPivotu ()
	{
		// Save
		Vector3 rizenyObjektP = rizenyObjekt.position;
		Quaternion rizenyObjektR = rizenyObjekt.rotation;
		
		//Move
		rizenyObjektOffset.position = ridiciObjekt.position;
		rizenyObjektOffset.rotation = ridiciObjekt.rotation;
		
		//Load
		rizenyObjekt.position = rizenyObjektP;
		rizenyObjekt.rotation = rizenyObjektR;
	}

	// LateUpdate zajištuje, že se mi ri hodí OK.
	void LateUpdate () 
	{
		if (ridiciObjekt == null || rizenyObjekt == null)
			return;

		if (aktivni && !provedeno)
		{
			NastavOffsetPivotu ();

			provedeno = true;
		}

		if (aktivni)
		{
			if(pozice)
			{
				// The lerp factor is lerpRychlost * deltaTime, e.g. 10 * 0.016 = 0.16 of the gap
				// per frame. Lerp clamps factors above 1, so the copy then snaps.
				if (lerp)
					rizenyObjektOffset.position = Vector3.Lerp (rizenyObjektOffset.position, 
					                                   ridiciObjekt.position, 
					                                   lerpRychlost * Time.deltaTime);
				else
					rizenyObjektOffset.position = ridiciObjekt.position;
			}

			if (rotace)
			{
				if (lerp)
					rizenyObjektOffset.rotation = Quaternion.Lerp (rizenyObjektOffset.rotation, 
					                                      ridiciObjekt.rotation,
					                                      lerpRychlost * Time.deltaTime);
				else
					rizenyObjektOffset.rotation = ridiciObjekt.rotation;
			}
		}
		else
		{
			// Clearing aktivni rearms the pivot snap for the next activation.
			provedeno = false;
		}
	}

	#endregion
}
