/*
 * Holds a GUIText reference; its Start and Update are empty.
 */
using UnityEngine;
using Hiramon;



public class DrawController : MonoBehaviour {
	public GUIText drawSymbolText;
	
	void Start () {
	
	}
	void Update () {
	
	}
	
}
