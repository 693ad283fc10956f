/*
 * Declares an empty MonoBehaviour with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenshotManager : MonoBehaviour
{
}
