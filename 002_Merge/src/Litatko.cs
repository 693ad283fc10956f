/*
 * One selectable machine. It bobs while the run is not over. While inactive, it eases its x toward
 * the selection target. While active, it sends Engine's steering values to its animator and audio
 * pitch, collects bonuses and traps, and ends the run on any other collision through
 * Engine.KonecHry.
 */
using UnityEngine;

public class Litatko : MonoBehaviour
{	
	[Header("Aktivace")]
	public bool aktivni;

	[Header("Parametry")]
	[Tooltip("Speed")]
	public float rychlostLetu = 40;
	[Tooltip("Handling")]
	public float rychlostZataceni = 40;

	[Space(10)]
	public bool levitaceVyskova = true;
	public float levitaceAmplituda = 1;
	public float levitaceRychlost = 4;

	[Space(10)]
	public bool levitaceDopredna = false;
	public float levitaceAmplitudaDopredna = 1;
	public float levitaceRychlostDopredna = 4;

	[Header("Animace")]
	[Tooltip("Neovlnivnuje vlastnosti, pouze vzhled")]
	public float rychlostNabehuAnimace = 2;
	float animaceStrana;
	float animaceVyska;
	float citlivost;

	[Header("Komponenty")]
	public Engine engine;
	public Transform kameraPozice;
	public Transform ukazatele;

	Pasti pasti;
	Rigidbody rb;
	AudioSource au;
	Animator animator;

	[HideInInspector]
	public Transform tr;

	//Posun litatka v hlavni nabidce
	float kamPosunout;
	/// <summary>
	/// kamPosunout is the target x and animovanyPosun the shown x. Update moves the second toward
	/// the first.
	/// </summary>
	float animovanyPosun;

	void Awake()
	{
		rb = GetComponent<Rigidbody>();
		au = GetComponent<AudioSource>();

		tr = transform;
		kamPosunout = tr.position.x;
		animovanyPosun = kamPosunout;
		animator = GetComponentInChildren<Animator>();
		pasti = engine.GetComponent<Pasti>();

		// Pointers are created only on a fresh start, matching Engine.Play, which skips their hide
		// animation on play again.
		if (!Engine.playAgain)
		{
			Transform u = Instantiate(ukazatele);
			u.SetParent(tr, false);
		}
	}
	
	void Update()
	{
		if (engine.konecHry == false)
		{
			if (levitaceVyskova)
			{
				tr.Translate(0, Mathf.Sin(Time.time * levitaceRychlost) * levitaceAmplituda * Time.deltaTime, 0);
			}

			if (levitaceDopredna)
			{
				tr.Translate(0, 0, Mathf.Sin(Time.time * levitaceRychlostDopredna) * levitaceAmplitudaDopredna * Time.deltaTime);
			}
		}

		if (aktivni == false)
		{
			// Moves 4 × deltaTime of the remaining gap each frame, about 6.7% per frame at 60 fps.
			animovanyPosun = Mathf.Lerp(animovanyPosun, kamPosunout, Time.deltaTime * 4);
			tr.position = new Vector3(animovanyPosun, tr.position.y, tr.position.z);
		}
		else
		{
			// MoveTowards limits the change to rychlostNabehuAnimace per second, a value Play
			// scales by sensitivity.
			animaceStrana = Mathf.MoveTowards(animaceStrana, engine.animaceX, rychlostNabehuAnimace * Time.deltaTime);
			animaceVyska = Mathf.MoveTowards(animaceVyska, engine.animaceY, rychlostNabehuAnimace * Time.deltaTime);

			if (pasti.pretocJoystickHorizontalne)
			{
				animator.SetFloat("Strana", -animaceStrana);
			}
			else
			{
				animator.SetFloat("Strana", animaceStrana);
			}

			if (pasti.pretocJoystickVertikalne)
			{
				animator.SetFloat("Vyska", -animaceVyska);
			}
			else
			{
				animator.SetFloat("Vyska", animaceVyska);
			}

			// The pitch is 0.8 at rest and rises to 2.4 at full input, when |x| and |y| are both
			// 1.
			au.pitch = 0.8f + (Mathf.Abs(engine.animaceX) + Mathf.Abs(engine.animaceY)) * 0.8f;
		}
	}

	void UkonciHru()
	{
		// The guard keeps a second collision from calling KonecHry again.
		if (!engine.konecHry)
		{
			rb.isKinematic = false;
			rb.useGravity = true;
			rb.AddExplosionForce(400, tr.position + Vector3.forward * 2, 2);
			engine.KonecHry();
			GetComponent<Collider>().isTrigger = false;
		}
	}

	/// <summary>
	/// A positive posun moves the machine left. With animace, only the target changes and Update
	/// eases toward it.
	/// </summary>
	public void PosunLitatko(int posun, bool animace)
	{
		kamPosunout -= posun;

		if (!animace)
		{
			animovanyPosun -= posun;
			tr.position = new Vector3(animovanyPosun, tr.position.y, tr.position.z);
		}
	}

	/// <summary>
	/// Each Past or Body bonus is marked bonusSebran, so it is collected once. Any other tag except
	/// "KameraChovani" ends the run.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (aktivni)
		{
			if (other.tag == "Past")
			{
				Bonus b = other.GetComponent<Bonus>();
				if (b.bonusSebran == false)
				{
					b.bonusSebran = true;
					pasti.AktivujNahodnouPast();
				}
			}
			else if (other.tag == "Body")
			{
				Bonus b = other.GetComponent<Bonus>();
				if (b.bonusSebran == false)
				{
					b.bonusSebran = true;
					engine.bonusoveBody += b.bonusHodnota;
				}
			}
			else if (other.tag != "KameraChovani")
			{
				UkonciHru();
			}
		}
	}
}
