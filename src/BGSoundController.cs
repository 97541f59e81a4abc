/*
 * Scene component that inherits all background music behaviour unchanged.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class BGSoundController : _BGSoundController
{
}
