using UnityEngine;

/*
 * Joystick staci uvnitr dat stinky, viditelnost necham na tomto skriptu
 */

[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickMys : MonoBehaviour {
	
	[Header("Nastaveni")]
	public string horizontal = "Mouse X";
	public string vertical = "Mouse Y";
	public Vector2 nasobic = Vector2.one;

	[Tooltip("Mys se chova jako virtualni joystick v ramci obrazovky")]
	[Header("Virtualni joystick")]
	public bool virtualniJoystick = true;
	[Tooltip("O kolik musim posunout mys, aby se aktivovalo")]
	[Range(0, 5)]
	public float aktivacniPosun = 0.1f;
	[Range(0, 5)]
	[Tooltip("Jak dlouho se nesmi hybat mysi, aby se deaktivovala")]
	public float casDeaktivace = 2f;

	[Tooltip("Kdyz chci testovat pro Android - Levy Alt zobrazuje mys")]
	[Space(10)]
	public bool debugVynut = false;
	[Header("Vysledek")]
	[Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
	public Vector2 vysledekJoysticku = Vector2.zero;
	private Vector2 hledanyVysledekJoysticku = Vector2.zero;

	private float pocitadloPosunuMysi = 0f;
	private float posunMysi = 0f;
	private bool mysOvladani = false;
	private bool nastavJoystick = false;
	private bool vratJoystick = false;

	// Obraz neupdatuju, kdyz se nemeni vykresleni
	private int sirkaObrazu = 1;
	private int vyskaObrazu = 1;

	private float x = 0;
	private float y = 0;

	private OvladaniJoystick ovladaniJoystick = null;

	// Use this for initialization
	void Start () {
		ovladaniJoystick = GetComponent<OvladaniJoystick> ();
		// Screen size is read only once here, so later resolution changes are not picked up.
		sirkaObrazu = Screen.width;
		vyskaObrazu = Screen.height;
		// In the editor the cursor stays free unless debugVynut is set.
		if (debugVynut || !Application.isEditor) {
			if(!virtualniJoystick){
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		MysOvladani ();
		NastaveniHodnotJoysticku ();
	}

	void MysOvladani(){
		// Scaled by frame time and 100 so the threshold compares a per-frame distance, e.g. 0.5
		// axis units at 60 fps give about 0.83, above the default 0.1.
		posunMysi = new Vector2 (Input.GetAxis (horizontal) * Time.deltaTime, Input.GetAxis (vertical) * Time.deltaTime).magnitude * 100;
		if (posunMysi > aktivacniPosun) {
			mysOvladani = true;
			pocitadloPosunuMysi = casDeaktivace;
			nastavJoystick = true;
			vratJoystick = false;
		} else {
			pocitadloPosunuMysi -= Time.deltaTime;
			// Any key press ends mouse steering at once, without waiting for the idle countdown.
			if (pocitadloPosunuMysi <= 0 || Input.anyKeyDown) {
				// Only the first switch-off sets the return; later idle frames leave the easing
				// alone.
				if (mysOvladani) {
					// pokud je za zkoncenou dobu aktivni, nastavi to tak, kde ho opustim a postupne to zvysuje na 0
					mysOvladani = false;
					nastavJoystick = false;
					vratJoystick = true;
				}
			}
		}

		if (mysOvladani) {
			// x pokud chci vystup co nejvice od stredu, na druhou stranu nebude pak naklon nic znamenat
			// napr. pro dynamiku nebude dale obrazovka do kraju, ale pro jistotu se da deaktivovat jeste do kraju
			if (ovladaniJoystick.deaktivujX) {
				x = 0;
			} else {
				if (Input.mousePosition.x < sirkaObrazu / 2) {
					// Maps the cursor from 0..width onto -1..1 before the multiplier, e.g. x = 480
					// on a 1920 wide screen gives -0.5.
					x = Input.mousePosition.x / sirkaObrazu - 0.5f;
					x = x * 2 * nasobic.x;
				} else {
					x = Input.mousePosition.x / sirkaObrazu - 0.5f;
					x = x * 2 * nasobic.x;
				}
			}
			if (ovladaniJoystick.deaktivujY) {
				y = 0;
			} else {
				if (Input.mousePosition.y < vyskaObrazu / 2) {
					y = Input.mousePosition.y / vyskaObrazu - 0.5f;
					y = y * 2 * nasobic.y;
				} else {
					y = Input.mousePosition.y / vyskaObrazu - 0.5f;
					y = y * 2 * nasobic.y;
				}
			}
			// Kept only while mouse steering is active, so after it ends the target stays at the
			// last cursor position.
			hledanyVysledekJoysticku = new Vector2 (x, y);
		}
	}

	void NastaveniHodnotJoysticku(){
		if (nastavJoystick) {
			// Lerp with deltaTime times speed eases toward the target and never reaches it
			// exactly; a factor above 1 clamps to the target.
			vysledekJoysticku = Vector2.Lerp (vysledekJoysticku, hledanyVysledekJoysticku, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);
		} else if (vratJoystick) {
			vysledekJoysticku = Vector2.Lerp (vysledekJoysticku, Vector2.zero, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);
			// zastavim, kdyz dojdu na hodnotu blizku 0 tedy na 0, aby se bezne nevolal zbytecne update protoze vektor jen na podobny skoro nikdy nedojde
			if (vysledekJoysticku.magnitude < 0.001f) {
				// Snaps to exact zero and stops returning, since the lerp alone only comes close.
				vratJoystick = false;
				vysledekJoysticku = Vector2.zero;
			}
		}
	}
}
