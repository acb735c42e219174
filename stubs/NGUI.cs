// Replacement for the NGUI widgets the game uses (UILabel, UISprite, UIFilledSprite): a label holds its
// text and a filled sprite its fill amount; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1;
}
