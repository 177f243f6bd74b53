/*
 * Names the phases a touch-driven controller can be in, serializable for Unity.
 */
using UnityEngine;
[System.Serializable]
public enum ControlState {
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers,
}
