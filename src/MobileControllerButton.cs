/*
 * Empty component, marked to run in edit mode. It has no behaviour.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MobileControllerButton: MonoBehaviour {
 
}
