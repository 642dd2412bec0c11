/*
 * Contract for objects that react to gaze entering, leaving or triggering.
 */
using UnityEngine;

public interface ICardboardGazeResponder {
  void OnGazeEnter();
  void OnGazeExit();
  void OnGazeTrigger();
}
