/*
 * Gives the assigned renderer one material picked at random on start.
 */
using UnityEngine;

public class BlokNastaveniBarvy : MonoBehaviour
{
    public Material[] material;
    public Renderer render;

    private void Start()
    {
        render.material = material[Random.Range(0, material.Length)];
    }
}
