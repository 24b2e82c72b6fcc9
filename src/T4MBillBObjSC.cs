/*
 * Holds Renderer and Transform references, hidden in the Inspector.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour 
{	

	[HideInInspector]
	public Renderer Render = null;
	[HideInInspector]
	public Transform Transf = null;
}
