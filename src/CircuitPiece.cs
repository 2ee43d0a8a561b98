/*
 * A component that keeps a circuit piece's length as a public field.
 */
using UnityEngine;

public class CircuitPiece : MonoBehaviour {

    public float length;
}
