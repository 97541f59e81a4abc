/*
 * Declares PGS as a subclass of _PGS that adds and overrides nothing.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class PGS : _PGS
{
}
