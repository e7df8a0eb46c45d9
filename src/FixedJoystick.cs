/*
 * Adds no members, so it keeps the Joystick base behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
}
