/*
 * Empty MonoBehaviour types: an abstract engine-namespace base and its global subclass.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

namespace IxlaVel.Gaming.Engine.Common{
public abstract class _GameCenterSettings : MonoBehaviour
{
}}
public class GameCenterSettings : IxlaVel.Gaming.Engine.Common._GameCenterSettings 
{
}
