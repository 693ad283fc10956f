/*
 * Callbacks a gaze pointer receives: enable and disable, gaze start, stay and exit on a target
 * with its hit point, and trigger start and end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public interface ICardboardPointer {
  void OnGazeEnabled();
  void OnGazeDisabled();
  void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeExit(Camera camera, GameObject targetObject);
  void OnGazeTriggerStart(Camera camera);
  void OnGazeTriggerEnd(Camera camera);
}
