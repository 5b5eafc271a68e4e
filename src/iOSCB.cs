/*
 * Adds nothing to CommonCB, so all of its behaviour is inherited.
 */
using UnityEngine;


public class iOSCB : CommonCB
{

}
