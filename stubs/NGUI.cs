// Stand-in for the NGUI user-interface kit, which is outside code that cannot be had here: the
// widgets only keep their text and sprite, and a tween runs for its duration, then tells its
// event receiver (callWhenFinished), as the kit's tweens do. See README.md.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIButton : MonoBehaviour { }

// The pointer's widget; null while no widget is under the pointer.
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}

public class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float tweenFactor;

	// Restarts the tween from its beginning.
	public void Reset()
	{
		tweenFactor = 0;
	}

	void Update()
	{
		tweenFactor += Time.deltaTime / duration;
		if (tweenFactor < 1)
			return;
		tweenFactor = 1;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}
}

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }

public class TweenAlpha : UITweener { }
