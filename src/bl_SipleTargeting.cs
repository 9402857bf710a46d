/*
 * Declares pressed-control key codes and pulsing, fading or no item effects.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PressedKeyCode {SpeedUpPressed, SpeedDownPressed, ForwardPressed, BackPressed, LeftPressed, RightPressed, TurnLeftPressed, TurnRightPressed }
public enum ItemEffect { Pulsing, Fade, None}
