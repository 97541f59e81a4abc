/*
 * Scene component that inherits the share window's behaviour without adding anything.
 */
using UnityEngine;
using Prime31;
using System.Linq.Expressions;
using IxlaVel.Gaming.Engine;

public class SocialShare : _SocialShare
{
}
