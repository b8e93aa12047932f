/*
 * Write-only colour setter that tints this object's renderer material.
 */
using UnityEngine;

public class MirillaColor : MonoBehaviour {

	public Color SetColor
	{
		set{this.renderer.material.color = value;}
	}
}
