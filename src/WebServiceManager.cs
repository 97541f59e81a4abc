/*
 * Component that inherits the web service base's URL setup and calls unchanged.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class WebServiceManager : _WebServiceManagerBase
{

}
