/*
 * Switches a scene between a normal setup and a VR rig. Start looks up shared managers and calls
 * Aktivace when VR_System reports VR, else Deaktivace. Aktivace picks a VRKomponenty entry for the
 * detected device, reuses or instantiates its camera, event system and extra objects, finds the
 * head, camera and reticle under the rig, places the canvas in world space and adjusts
 * orientation, sleep and quality settings. Update and LateUpdate do nothing until init is set at
 * the end of Aktivace; afterwards they copy camera colours, handle the SyvoNo left button and move
 * the rig onto the followed object.
 */
using UnityEngine;

public class VR_Nastaveni : MonoBehaviour
{
    /// <summary>
    /// Applied at the end of Aktivace, after the joystick check, so Aktivuj or Deaktivuj overrides
    /// the cursor state chosen there.
    /// </summary>
    [Tooltip("Kdyz nemam Panel Manager, muzu nastavit kurzor rucne")]
    public Kurzor kurzor;

    //Barva
    [Space(10)]
    [Tooltip("Barva kamery se bude nacitat v Updatu")]
    public bool aktualizujBarvyKamery;

    //POZICE GUI
    public Transform sledovanyObjekt;
    public bool sledujRotaci;
    [Header("GUI Pozice")]
    [Range(0, 5)]
    [Tooltip("Prvni index (0) byva zakladni")]
    public int indexDefaultniGuiPozice;
    public GUITransformaceTyp[] GUITransformace;

    //KOMPONENTY
    [Header("Komponenty")]
    [Tooltip("Pro nastaveni 3D GUI")]
    public Canvas canvas;
    public GameObject eventSystem;
    public GameObject kamera;
    [Space(10)]
    [Tooltip("Nepovinne, pokud chci vysledek -1..1, podle natoceni")]
    public VR_Ovladani VROvladani;
    /// <summary>
    /// Needs at least one entry, since index 0 is the fallback; the chosen entry's kameraSystem and
    /// eventSystem are read without null checks.
    /// </summary>
    public VRKomponentyTyp[] VRKomponenty;

    //SPECIFICKE
    [Header("Specificke")]
    [Tooltip("Escape Panel - V panel manageru se vrati zpatky, jako bych zmacknul ESC\n\nNastav Offset - Nastavi natoceni Y kamery (Recenter)")]
    public SpecifickeFunkce syvoNoLeveTlacitko;

    //NASTAVENI
    [Header("Nastaveni")]
    [Tooltip("Auto offset pri Initu (Recenter)")]
    public bool autoOffset = true;
    /// <summary>
    /// The literal "&lt;off&gt;" disables the lookup; any other value must match a tagged object in
    /// the scene when Aktivace runs.
    /// </summary>
    [Tooltip("<off> nastaveni nebude hledat")]
    public string tagSledovanehoObjektu = "<off>";
    public bool sledujPozici = true;

    private GUIZmenaOrientace guizmenaOrientace;
    private Camera kameraKomponenta;
    private VR_System VRsystem;
    /// <summary>
    /// Set only as the last step of Aktivace, so the per-frame methods never run with the rig
    /// references half assigned.
    /// </summary>
    private bool init; //pouze se sestavou

    /// <summary>
    /// Either a fresh instance or an existing clone found by name, so a rig kept across scenes is
    /// reused.
    /// </summary>
    private Transform instanceKamera; //pouzivam Dont Destroy on Load

    private Transform instanceEventSystem; //pouzivam Dont Destroy on Load
    private Transform instanceOstatni; //pouzivam Dont Destroy on Load

    //Prirazuji v Aktivaci
    private Transform gyroObjekt;
    private Camera kameraCanvasEvent;

    /*FULL VR*/
    private GameObject kameraCursor;
    /// <summary>
    /// Aktivace points both eye cameras at the same single camera, so the colour copy in Update
    /// writes to one camera twice.
    /// </summary>
    private Camera kameraLeva;
    private Camera kameraPrava;

    public enum Kurzor { Nemenit, Aktivuj, Deaktivuj }
    public enum SpecifickeFunkce { Vypnuto, EscapePanel, NastavOffset }

    /* Nastavi stav predem definovane VR GUI */
    public void NastavVRGui(string nazevPozice)
    {
        if (!VR_System.MamVR())
            return;

        if (GUITransformace.Length == 0)
            return;

        for (int i = 0; i < GUITransformace.Length; i++)
        {
            if (GUITransformace[i].nazevGUIPozice == nazevPozice)
            {
                NastavVRGui(i);

                break;
            }
        }
    }

    /* Pouziva se i PanelM pouze ke zobrazeni kurzoru */
    public void ZobrazKurzor(bool stav = true)
    {
        if (kameraCursor != null)
            kameraCursor.GetComponent<MeshRenderer>().enabled = stav;
        else
            print("VR Kurzor nebyl nalezen");
    }

    [System.Serializable]
    public class GUITransformaceTyp
    {
        [Space(10)]
        public string nazevGUIPozice;

        [Tooltip("Pripne se na VR kameru, GUI se bude otacet s kamerou")]
        [Header("Parent")]
        public bool parentJeGyroObjekt;
        [Tooltip("Kam presunu VR GUI, nepovinne")]
        public Transform parent;

        public Vector3 rotation;

        [Header("Transformace")]
        public Vector2 widthHeight = new Vector2(600, 500);
        [Space(10)]
        public Vector3 position = new Vector3(0, 3.15f, -3);
        public float scale = 0.003f;
    }

    [System.Serializable]
    public class VRKomponentyTyp
    {
        [Space(10)]
        public string popis;

        [Tooltip("Nejvyssi objekt s kamerou, pro instancovani (Dont destroy)")]
        [Header("Systemy")]
        public Transform kameraSystem;
        public Transform eventSystem;
        [Tooltip("MergeSDK a podobne (Dont destroy)")]
        public Transform ostatni;

        [Header("Nastaveni")]
        [Tooltip("MVR VxMask - nastav jako Cardboard")]
        public VR_System.VR[] typVR = { VR_System.VR.Cardboard };
    }

    private void Start()
    {
        // Both lookups can return null, but VRsystem is used without a check in Aktivace and
        // Deaktivace, so the scene needs a VR_System.
        VRsystem = FindObjectOfType<VR_System>();
        guizmenaOrientace = FindObjectOfType<GUIZmenaOrientace>();

        kameraKomponenta = kamera.GetComponent<Camera>();

        //Musi se vypnout pri VR
        var reklamaManager = FindObjectOfType<ReklamaManager>();

        // Called on every start, before the VR branch is chosen.
        if (reklamaManager != null)
            reklamaManager.AktivaceDeaktivaceReklamy();

        if (VR_System.MamVR())
            Aktivace();
        else
            Deaktivace();
    }

    private void Update()
    {
        if (init)
        {
            //AKTUALIZACE BARVY

            if (aktualizujBarvyKamery && kameraLeva != null && kameraPrava != null && kameraKomponenta != null)
            {
                kameraLeva.backgroundColor = kameraKomponenta.backgroundColor;
                kameraPrava.backgroundColor = kameraKomponenta.backgroundColor;
            }

            //MERGE SPECIFICKE

            if (VR_System.MamVR(VR_System.VR.SyvoNo))
            {
                // GetInputDown is true for the press itself, so each press triggers the chosen
                // action once.
                if (Merge.MergeInputCardboard.GetInputDown(Merge.Button.Left))
                {
                    switch (syvoNoLeveTlacitko)
                    {
                        case SpecifickeFunkce.EscapePanel:
                            // Needs a PanelManager in the scene; FindObjectOfType returns null
                            // otherwise.
                            FindObjectOfType<PanelManager>().ZobrazEscapePanel();
                            break;
                        case SpecifickeFunkce.NastavOffset:
                            FindObjectOfType<GvrViewer>().Recenter();
                            break;
                        case SpecifickeFunkce.Vypnuto:
                            print("SyvoNo: Leve tlacitko nema funkci");
                            break;
                    }
                }
            }
        }
    }

    private void LateUpdate()
    {
        if (init)
        {
            //SLEDOVANY OBJEKT

            if (instanceKamera != null && sledovanyObjekt != null)
            {
                if (sledujPozici)
                    instanceKamera.position = sledovanyObjekt.position;

                if (sledujRotaci)
                    instanceKamera.rotation = sledovanyObjekt.rotation;
            }
        }
    }

    /* Najdu index aktivniho systemu VR, aby jsem mohl spravne vypisovat GUI Pozici, kameru a ostatni */
    private int VratIndexAktivniVR()
    {
        int indexAktivni = 0;
        bool nalezenoVR = false;

        // Walks the entries in order and stops at the first that lists a type the device reports;
        // the inner break leaves the type loop and the outer break skips the increment. For
        // example, with entries {Cardboard} and {SyvoNo} on a SyvoNo device, the first fails, the
        // index becomes 1 and the second matches, giving 1.
        foreach (VRKomponentyTyp VRKomponenta in VRKomponenty)
        {
            foreach (VR_System.VR typ in VRKomponenta.typVR)
            {
                if (VR_System.MamVR(typ))
                {
                    nalezenoVR = true;

                    break;
                }

            }

            if (nalezenoVR)
                break;

            indexAktivni++;
        }

        // A type that no entry lists takes the first entry, so the scene still gets a rig.
        return nalezenoVR ? indexAktivni : 0;
    }

    /*Nastavi se pri spusteni scény*/
    private void Aktivace()
    {
        // The scene's own camera and event system give way to the rig's; the event system may be
        // switched back on below when a joystick is present.
        eventSystem.SetActive(false);
        kamera.SetActive(false);



        //Aktivuje se konkretni system, podle zarizeni
        int indexAktivni = VratIndexAktivniVR();

        //OSTATNI
        if (VRKomponenty[indexAktivni].ostatni != null)
        {
            //Hledam pokud existuje klon, jak v Inspectoru
            GameObject referenceOstatniGO = GameObject.Find(VRKomponenty[indexAktivni].ostatni.name.ToString() + "(Clone)");

            if (referenceOstatniGO == null)
                instanceOstatni = Instantiate(VRKomponenty[indexAktivni].ostatni);
            else
                instanceOstatni = referenceOstatniGO.transform;
        }

        //KAMERA
        GameObject referenceKameraGO = GameObject.Find(VRKomponenty[indexAktivni].kameraSystem.name.ToString() + "(Clone)");

        if (referenceKameraGO == null)
            instanceKamera = Instantiate(VRKomponenty[indexAktivni].kameraSystem);
        else
            instanceKamera = referenceKameraGO.transform;

        //EVENT SYSTEM
        GameObject referenceEventGO = GameObject.Find(VRKomponenty[indexAktivni].eventSystem.name.ToString() + "(Clone)");

        if (referenceEventGO == null)
            instanceEventSystem = Instantiate(VRKomponenty[indexAktivni].eventSystem);
        else
            instanceEventSystem = referenceEventGO.transform;

        //SLEDOVANY OBJEKT
        if (tagSledovanehoObjektu != "<off>")
            sledovanyObjekt = GameObject.FindWithTag(tagSledovanehoObjektu).transform;

        //Nastaveni canvasu
        //z tohoto objektu se nastavuje gyroObjekt
        gyroObjekt = instanceKamera.FindChild("Head");

        //takto se najde objekt, pokud je nastaven ve scene (LeftHand, RightHand)
        var referenceSpatialTrackerObjekt = gyroObjekt.FindChild("Main Camera");

        //takhle se jen najde objekt, je treba ho vlozit do sceny, uvnitr SpatialTrackeru
        kameraCursor = referenceSpatialTrackerObjekt.GetComponentInChildren<GvrReticle>().gameObject;

        //nastaveni dat main kamery - UI na canvasu musi byt ve stejnych vrstvach jako kamera
        //kamera je nastavena na camera v Canvasu v inspektoru
        kameraCanvasEvent = referenceSpatialTrackerObjekt.gameObject.GetComponent<Camera>();

        kameraLeva = kameraCanvasEvent;
        kameraPrava = kameraCanvasEvent;

        if (VROvladani != null)
            VROvladani.gyroObjekt = gyroObjekt;


        //JOYSTICKY

        KonfigurujJoystickyNastaveni.NajdiJoysticky();

        //pokud mam joystick, nastavim aktivni event system pouze k nemu
        if (KonfigurujJoystickyNastaveni.MamOvladac())
        {
            ZobrazKurzor(false);

            instanceEventSystem.gameObject.SetActive(false);

            eventSystem.SetActive(true);
        }
        else
        {
            ZobrazKurzor(true);

            eventSystem.SetActive(false);

            instanceEventSystem.gameObject.SetActive(true);
        }

        //nastavim GUI komponent
        NastavVRGui(indexDefaultniGuiPozice);

        //KURZOR

        //WORKAROUND pro panell manager
        if (kurzor == Kurzor.Aktivuj)
            ZobrazKurzor();
        else if (kurzor == Kurzor.Deaktivuj)
            ZobrazKurzor(false);



        // Orientation is locked while in VR and unlocked again in Deaktivace.
        VRsystem.OmezOrientaci(true);

        if (guizmenaOrientace != null)
        {
            guizmenaOrientace.detekujOrientaci = false;
            // The canvas scaler is pinned to its landscape match because orientation detection is
            // turned off.
            guizmenaOrientace.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = guizmenaOrientace.landscapeMatch;
        }

        //Nastaveni kvality
        KvalitaManager kvalitaManager = instanceKamera.GetComponent<KvalitaManager>();

        if (kvalitaManager != null)
            kvalitaManager.NastavGrafiku();
        else
            Debug.Log("<color=yellow>VR Nastaveni: KvalitaManager nebyl nalezen na: </color>" + gameObject.name);

        //Nic se nenacita skore se dava do pameti roku
        VRsystem.NastavSkoreManager(false);
        // Keeps the screen awake during VR; Deaktivace restores the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Needs a GvrViewer in the scene, as FindObjectOfType is used without a null check.
        if (autoOffset)
            FindObjectOfType<GvrViewer>().Recenter();

        init = true;
    }

    /*Nastavi se pri zrusene scene*/
    private void Deaktivace()
    {
        // Undoes the VR-only settings made by Aktivace, so a scene without VR also clears state
        // left by an earlier VR scene.
        init = false;

        VRsystem.NastavSkoreManager(true);
        VRsystem.OmezOrientaci(false);

        if (guizmenaOrientace != null)
            guizmenaOrientace.detekujOrientaci = true;

        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        DeaktivaceDontDestroy();
    }

    private void DeaktivaceDontDestroy()
    {
        //Deaktivuj vsechny k nicemu

        VR_DontDestroy[] VRalive = FindObjectsOfType<VR_DontDestroy>();

        // Calls Deaktivuj on every VR_DontDestroy object found, such as rig parts carried over
        // from a VR scene.
        foreach (var alive in VRalive)
            alive.Deaktivuj();

        if (VRalive.Length > 0)
        {
            // Turning the scene event system off and on again only happens when leftover VR
            // objects existed.
            eventSystem.SetActive(false);
            eventSystem.SetActive(true);
        }
    }

    private void NastavVRGui(int indexRozlozeni)
    {
        if (GUITransformace.Length == 0)
            return;

        canvas.renderMode = RenderMode.WorldSpace;
        canvas.worldCamera = kameraCanvasEvent;

        RectTransform rfc = canvas.GetComponent<RectTransform>();

        // This writes gyroObjekt into the stored entry, so its parent stays the head for later
        // calls too.
        if (GUITransformace[indexRozlozeni].parentJeGyroObjekt)
            GUITransformace[indexRozlozeni].parent = gyroObjekt;

        if (GUITransformace[indexRozlozeni].parent != null)
            rfc.SetParent(GUITransformace[indexRozlozeni].parent);

        rfc.sizeDelta = GUITransformace[indexRozlozeni].widthHeight;
        rfc.anchoredPosition3D = GUITransformace[indexRozlozeni].position;

        // Sets the world rotation, so the stored Euler angles do not depend on the rotation of the
        // new parent.
        rfc.rotation = Quaternion.Euler(GUITransformace[indexRozlozeni].rotation);
        rfc.localScale = Vector3.one * GUITransformace[indexRozlozeni].scale;
    }
}
