/*
 * Classifies a touch gesture as left, right, up, down or tap. Outside event wiring must call
 * BeginDrag, Drag, PointerDown and PointerUp. Drag measures the current touch against the position
 * stored in BeginDrag, using a threshold taken as a percentage of screen width. Once a direction
 * crosses that threshold, the result is stored in vyslednaStrana and classification stops until
 * the next BeginDrag. The result stays until ResetVysledku clears it.
 */
using UnityEngine;

public class GUIDrag : MonoBehaviour {

	// Nastaveni - PUBLIC

	public delegate void Metoda();

	[Header("Nastaveni")]
	[Range(0, 100)]
	public int prahUrceniStrany = 10;

	[Space(10)]
	public bool horizontalniDetekce = true;
	public bool vertikalniDetekce;
	[Tooltip("Muze byt vysledkem taky tap?")]
	public bool tapDetekce;

	[Header("Vysledek")]
	public VyslednaStrana vyslednaStrana;

	[Header("Debug vystup")]
	[Tooltip("Nic nenastavuju, slouzi jenom jako debug vysledku")]
	public Vector2 posun;


	// --- Private

	private int pixelovyPrahUrceniStrany;

	private Vector2 zacatekDragu;
	private Vector2 drag;

	private bool tapnuto;

	private bool muzuUrcovat = true;

	public Metoda metoda;

	public enum VyslednaStrana {
		Zadna, Leva, Prava, Nahoru, Dolu, Tap
	}


	// --- Metody

	public void ResetVysledku() {
		vyslednaStrana = VyslednaStrana.Zadna;
	}

	public void PointerDown ()
	{
		if (tapDetekce) {
			tapnuto = true;
		}
	}

	public void PointerUp ()
	{
		if (tapnuto) {
			vyslednaStrana = VyslednaStrana.Tap;
		}
		posun = Vector2.zero;
		tapnuto = false;
	}

	public void BeginDrag() {
		muzuUrcovat = true;
		foreach(var touch in Input.touches) {
			zacatekDragu = touch.position;
			break;
		}
	}

	public void Drag ()
	{
		if (muzuUrcovat) {
			// Each touch overwrites posun, so the last touch in the array decides the offset.
			foreach(var touch in Input.touches) {
				drag = touch.position;
				posun = drag - zacatekDragu;
			}

			// Re-arms the tap flag on every undecided drag step, so a drag that never crosses the
			// threshold still ends as Tap in PointerUp.
			PointerDown();

			if (horizontalniDetekce) {
				if (posun.x > pixelovyPrahUrceniStrany) {
					vyslednaStrana = VyslednaStrana.Prava;
					muzuUrcovat = false;
					tapnuto = false;
				}
				if (posun.x < -pixelovyPrahUrceniStrany) {
					vyslednaStrana = VyslednaStrana.Leva;
					muzuUrcovat = false;
					tapnuto = false;
				}
			}

			// If both axes cross in the same call, the vertical result overwrites the horizontal
			// one.
			if (vertikalniDetekce) {
				if (posun.y > pixelovyPrahUrceniStrany) {
					vyslednaStrana = VyslednaStrana.Nahoru;
					muzuUrcovat = false;
					tapnuto = false;
				}
				if (posun.y < -pixelovyPrahUrceniStrany) {
					vyslednaStrana = VyslednaStrana.Dolu;
					muzuUrcovat = false;
					tapnuto = false;
				}
			}
		}
	}

	private void Start() {
		// For example, a 1080-pixel-wide screen with prahUrceniStrany 10 gives a 108-pixel
		// threshold.
		pixelovyPrahUrceniStrany = (int)(Screen.width * (prahUrceniStrany * 0.01f));
	}
}
