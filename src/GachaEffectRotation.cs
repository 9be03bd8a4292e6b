using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;

public class GachaEffectRotation : MonoBehaviour {

    public Vector3 speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Spins by speed degrees per second, independent of frame rate.
        this.gameObject.transform.Rotate(speed * Time.deltaTime);
    }
}
