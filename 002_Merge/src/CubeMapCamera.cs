/*
 * Each R key press renders this object's camera into the assigned cubemap.
 */
using UnityEngine;

public class CubeMapCamera : MonoBehaviour
{
  public Cubemap cubemap;

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.R))
      GetComponent<Camera>().RenderToCubemap(cubemap);
  }
}
