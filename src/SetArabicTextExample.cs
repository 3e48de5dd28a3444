/*
 * Demo that shows the text field as entered, followed by its ArabicFixer.Fix result with both
 * options off, in this object's GUIText.
 */
using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour {

    public string text;

	// Use this for initialization
	void Start () {
        this.gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}
}
