/*
 * Appends tunnel pieces 200 units apart along z whenever the character nears the end, continuing
 * from the farthest prebuilt child.
 */
using UnityEngine;

public class TunnelManager : MonoBehaviour {

    public static TunnelManager instance;

    public Transform tunnelPiece;

    float lastPosition;

    void Awake() {
        instance = this;
        lastPosition = transform.position.z;
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild (i).position.z > lastPosition) {
                lastPosition = transform.GetChild (i).position.z;
            }
        }
    }



	void FixedUpdate () {
        // At most one piece is added per physics step, once the character is within 700 units of
        // the last one.
        if (lastPosition - CharacterControl.instance.transform.position.z < 700) {
            lastPosition += 200;
            Utility.Instantiate (tunnelPiece, Vector3.forward * lastPosition, transform);
        }
	}
}
