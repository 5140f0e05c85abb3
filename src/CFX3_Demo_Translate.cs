/*
 * Gives the object a random start angle on the axes that rotation leaves nonzero, then moves it
 * each frame along its local axis at speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CFX3_Demo_Translate : MonoBehaviour
{
	public bool gravity;
	Vector3 dir;
	public float speed = 30f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;

	// Use this for initialization
	void Start()
	{
		dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
		// Scale multiplies each component, so the default rotation (0,0,1) turns (120,40,300) into
		// (0,0,300).
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
