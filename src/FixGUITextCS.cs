/*
 * At start, writes the ArabicFixer.Fix result for text, with the tashkeel and hinduNumbers
 * options, into this object's GUIText.
 */
using UnityEngine;
using ArabicSupport;


public class FixGUITextCS : MonoBehaviour {

    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;
	// Use this for initialization
	void Start () {

        this.gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
}
