/*
 * Scene component that inherits all sound effect playback behaviour unchanged.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SFXController : _SFXController
{
}
