/*
 * Awake stores the latest awakened CharacterControl in the static instance field.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour {

    public static CharacterControl instance;

    void Awake () {
        instance = this;
    }
}
