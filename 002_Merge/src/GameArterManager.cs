/*
 * Holds two inspector-set string arrays, scene names defaulting to Init and Menu.
 */
using UnityEngine;

public class GameArterManager : MonoBehaviour {

    public string[] reklamaPanel;
    public string[] vylouceneSceny = { "Init", "Menu" };
}
