/*
 * Subclasses ZalraVio.Gaming.Engine.Ads._AdsManager without adding or overriding any members.
 */
using UnityEngine;

public class AdsManager : ZalraVio.Gaming.Engine.Ads._AdsManager
{

}
