/*
 * Pause panel component whose Start and Update have empty bodies.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
