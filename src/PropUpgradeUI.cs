/*
 * Upgrade screen buttons: back loads scene 1 and play loads scene 2, while Start and Update are
 * empty.
 */
using UnityEngine;

public class PropUpgradeUI : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

    void OnBackClick()
    {
        Application.LoadLevel(1);
    }

    void OnPlayClick()
    {
        Application.LoadLevel(2);
    }
}
