using UnityEngine;

/// <summary>
/// Component with an empty per-frame update; attaching it adds no behaviour.
/// </summary>
public class AdunionEntry : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{

	}
}
