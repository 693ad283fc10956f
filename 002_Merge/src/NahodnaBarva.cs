/*
 * Picks one random colour per entry on Awake and applies it to that entry's renderers, its
 * materials, or both. When aktivni is false, nothing is changed.
 */
using UnityEngine;

public class NahodnaBarva : MonoBehaviour {
    public MaterialBarva[] materialBarva;
    [Header("Nastaveni")]
    public bool aktivni = true;

    void Awake() {
        if (!aktivni)
            return;

        foreach (MaterialBarva polozka in materialBarva) {
            // One index per entry means every renderer and material in the entry gets the same
            // colour. With three colours the index is 0, 1 or 2, because the int overload of
            // Random.Range excludes the upper bound.
            int nahodneCislo = Random.Range(0, polozka.barva.Length);
            if (polozka.zmenMeshRenderer) {
                foreach (Renderer rend in polozka.meshRenderer) {
                    // Renderer.material gives this renderer its own material instance. Editing the
                    // Material objects directly, in the loop below, instead changes everything
                    // that uses them.
                    rend.material.color = polozka.barva[nahodneCislo];
                }
            }
            if (polozka.zmenMaterial) {
                foreach (Material mat in polozka.material) {
                    mat.color = polozka.barva[nahodneCislo];
                }
            }
        }
    }

    [System.Serializable]
    public class MaterialBarva {
        public Renderer[] meshRenderer;
        [Header("Material")]
        [Tooltip("Materialy, ktere budou mit novou barvu")]
        public bool zmenMaterial;
        public Material[] material;
        [Tooltip("Z jakych barev se vybira")]
        [Header("Barvy")]
        public Color[] barva;
        [Header("Mesh Renderer / Skinned Renderer")]
        [Tooltip("Meshrenderer je unikatni")]
        public bool zmenMeshRenderer = true;
    }
}
