/*
 * Declares ProfileSettings as a subclass of _ProfileSettings that adds and overrides nothing.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class ProfileSettings : _ProfileSettings
{
}
