/*
 * Advances a timer by speed per second, reversed when flipDirection is set, and passes it to the
 * material's _EnvTimer shader property.
 */
using System;
using UnityEngine;

[Serializable]
public class SetScrollSpeed : MonoBehaviour
{ 
	public bool flipDirection;
	public float speed;
	private float timer;
	public virtual void Update()
	{
		if (!flipDirection)
		{
			timer = timer + Time.deltaTime * speed;
		}
		else
		{
			timer = timer + Time.deltaTime * -speed;
		}
		renderer.material.SetFloat("_EnvTimer", timer);
	}

}
