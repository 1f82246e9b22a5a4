using UnityEngine;

public class MagicArrayRotateScript : MonoBehaviour {

	// Use this for initialization

    void Rotate()
    {
        this.transform.Rotate(0, 0, 0.3f);
    }


	void Start () {
        // 0.3 degrees every 0.01 s is nominally 30 degrees per second.
        InvokeRepeating("Rotate", 0, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
