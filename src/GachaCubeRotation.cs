using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;

public class GachaCubeRotation : MonoBehaviour {

    public Vector3 speed = new Vector3(0, 10, 0);

	// Use this for initialization
	void Start () {
        // Intro: grow to full size and turn by speed over one second, while Update keeps spinning
        // at speed degrees per second.
        iTween.ScaleTo(this.gameObject, Vector3.one, 1.0f);
        iTween.RotateBy(this.gameObject, speed, 1.0f);
    }
	
	// Update is called once per frame
	void Update () {

        this.transform.Rotate(speed * Time.deltaTime);
        }
}
