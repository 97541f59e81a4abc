/*
 * ChildRotation adds no members; all its behaviour comes from _ChildRotation.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class ChildRotation : _ChildRotation
{
}
