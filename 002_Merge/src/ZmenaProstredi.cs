using UnityEngine;

/// <summary>
/// Changes the environment while a run goes on: first the cars switch their lights on, then it
/// rains. The flags are static because new blocks and cars read them in their Start.
/// </summary>
public class ZmenaProstredi : MonoBehaviour
{
	[HideInInspector]
	public bool menProstredi;

	public static bool svetlaAut;
	public static bool dest;

	[Header("Nastaveni")]
	[Tooltip("Od jake vzdalenosti (z) sviti auta")]
	public float vzdalenostSvetlaAut = 200;
	[Tooltip("Od jake vzdalenosti (z) prsi")]
	public float vzdalenostDest = 400;

	Transform tr;

	void Awake()
	{
		// Statics outlive the scene reload that starts every new run, so they are cleared here,
		// before any block or car runs its Start.
		svetlaAut = false;
		dest = false;
		tr = transform;
	}

	void Update()
	{
		// The distance flown is the z position, as in the score.
		if (menProstredi)
		{
			if (tr.position.z >= vzdalenostSvetlaAut)
			{
				svetlaAut = true;
			}

			if (tr.position.z >= vzdalenostDest)
			{
				dest = true;
			}
		}
	}
}
