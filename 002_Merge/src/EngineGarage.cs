/*
 * When a Player-tagged collider enters this trigger, its Litatko becomes Engine's static current
 * one, and its flight speed decides whether speed-madness mode is on and whether the madness
 * button is shown. If Engine.playAgain is set, the game restarts one frame later. SpeedMadness
 * moves every Litatko on by enough steps to reach a fixed total and saves that total in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EngineGarage : MonoBehaviour {

    public Engine engine;
    public GUIHighlight playHighlight;

    public Animator madnessTlacitko;
    public ParticleSystem madnessPartikly;


    int speedMadnessLitatkoIndex = 11;

    /// <summary>
    /// Static, so one threshold is shared by every garage; the &gt;= test means a speed of exactly
    /// 80 already counts as madness.
    /// </summary>
    public static float detekceMadnessSpeed = 80f;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Litatko s_litatko = other.GetComponent<Litatko>();
            Engine.soucasneLitatko = s_litatko;
            print("MENIM na " + Engine.soucasneLitatko);

            if(Engine.soucasneLitatko.rychlostLetu >= detekceMadnessSpeed)
            {
                Engine.speedMadnessAktivni = true;
                madnessTlacitko.SetBool("Zobraz", false);
                //vypnu i interakci s tlacitkem
                madnessTlacitko.GetComponent<Button>().interactable = false;
                print("Schovavam madness tlacitko");
            }
            else
            {
                Engine.speedMadnessAktivni = false;
                madnessTlacitko.SetBool("Zobraz", true);
                madnessTlacitko.GetComponent<Button>().interactable = true;
                print("Zobrazuji madness tlacitko");
            }

            //ak som sa vratil do garaze, hraj znovu
            if(Engine.playAgain)
            {
                StartCoroutine("PlayAgainCekej");
            }
        }
    }

    IEnumerator PlayAgainCekej()
    {
        //vypnu kolizi okamzite
        GetComponent<BoxCollider>().enabled = false;
        //pockam 1 uroven volani update
        yield return new WaitForEndOfFrame();

        engine.ingameUI.panelManager.ZobrazPanel("Ingame");
        engine.Play();
    }

    public void SpeedMadness()
    {
        // Steps still missing to reach the total of 11. With a saved "posunuto" of 4 it is 7, so
        // each Litatko is shifted 7 times. If the saved value is above 11, it is negative, the
        // loop does nothing, and the saved value is set back to 11.
        int pocet = speedMadnessLitatkoIndex - PlayerPrefs.GetInt("posunuto");

        //transform all litakas
        foreach(Litatko _lit in engine.litatka)
        {
            for(int i = 0; i < pocet; i++)
            {
                _lit.PosunLitatko(engine.rozestupLitatek, true);
            }
        }
        //a ulozit lattka po
        PlayerPrefs.SetInt("posunuto", PlayerPrefs.GetInt("posunuto") + pocet);
        playHighlight.ZmenHighlightOkamzite(playHighlight.gameObject);
    }
}
