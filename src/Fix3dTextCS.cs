/*
 * At start, runs the text field through ArabicFixer.Fix with the tashkeel and hinduNumbers options
 * and puts the result on this object's TextMesh.
 */
using UnityEngine;
using ArabicSupport;


public class Fix3dTextCS : MonoBehaviour {

    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;

    // Use this for initialization
    void Start () {
        this.gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
}
