/*
 * Runs the game without a window. BuildScene creates the character, the circuit with its
 * SequenceManager and piece templates, the tunnel and the framerate panel, keeps them in static
 * fields and sends each one Awake. Run then advances the clock and the character frame by frame,
 * messaging the circuit, tunnel and panel. Main prints the resulting circuit, tunnel pieces and
 * panel, then moves the character back to the origin, calls Reset on the sequence and prints the
 * circuit again. BuildScene must run before Run, which reads the static fields it fills.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds what the game's scene holds, sends Awake, then runs the frame loop.
/// </summary>
public static class Program {

    /// <summary>
    /// At 20 m/s and 60 frames a second the character moves 1/3 m per frame, so the default 500 m
    /// takes about 1500 frames.
    /// </summary>
    public const float runSpeed = 20f;
    public const float frameTime = 1f / 60f;

    public static GameObject character;
    public static GameObject circuit;
    public static GameObject tunnel;
    public static GameObject framerate;

    static void Main (string[] args) {
        // The invariant culture makes "12.5" parse the same under any machine locale. Text that is
        // not a number makes float.Parse throw, and with no argument the run is 500 m.
        float distance = args.Length > 0 ? float.Parse (args[0], CultureInfo.InvariantCulture) : 500f;

        BuildScene ();
        Run (distance);

        Console.WriteLine ("Circuit after running " + distance + " m:");
        PrintCircuit ();
        Console.WriteLine ("Tunnel:");
        foreach (Transform piece in tunnel.transform) {
            Console.WriteLine ("  " + piece.name + " at z " + piece.position.z);
        }
        Color color = framerate.GetComponent<Image> ().color;
        Console.WriteLine ("Framerate: " + framerate.transform.GetChild (0).GetComponent<Text> ().text + " fps on a panel of colour (" + color.r + ", " + color.g + ", " + color.b + ", " + color.a + ")");

        character.transform.position = new Vector3 (0, 0, 0);
        SequenceManager.instance.Reset ();
        // Ends a frame so that whatever Reset destroyed leaves the circuit before the second
        // listing.
        UnityEngine.Object.EndFrame ();
        Console.WriteLine ("Circuit after Reset:");
        PrintCircuit ();
    }

    /// <summary>
    /// What the scene holds; every prefab is a blank placeholder.
    /// </summary>
    public static void BuildScene () {
        character = new GameObject ("Character");
        character.AddComponent<CharacterControl> ();

        circuit = new GameObject ("Circuit");
        SequenceManager sequence = circuit.AddComponent<SequenceManager> ();
        // These templates are never given a parent, so they stay out of the circuit listing; Piece
        // gives each one a CircuitPiece holding the length passed in.
        sequence.normalPieces = new Transform[] { Piece ("Normal", 30), Piece ("Normal", 40) };
        sequence.narrowPieces = new Transform[] { Piece ("Narrow", 25) };
        sequence.forkPieces = new Transform[] { Piece ("Fork", 50) };
        sequence.jumpPads = new Transform[] { Piece ("JumpPad", 3) };
        sequence.normalToNarrow = Piece ("NormalToNarrow", 10);
        sequence.narrowToNormal = Piece ("NarrowToNormal", 10);
        sequence.normalCap = new GameObject ("NormalCap").transform;
        sequence.narrowCap = new GameObject ("NarrowCap").transform;
        sequence.forkCap = new GameObject ("ForkCap").transform;
        sequence.fillFork = new GameObject ("FillFork").transform;

        tunnel = new GameObject ("Tunnel");
        TunnelManager tunnelManager = tunnel.AddComponent<TunnelManager> ();
        tunnelManager.tunnelPiece = new GameObject ("TunnelPiece").transform;
        Utility.Instantiate (tunnelManager.tunnelPiece, tunnel.transform); // the first stretch, placed in the scene

        framerate = new GameObject ("Framerate");
        framerate.AddComponent<Image> ();
        // The label becomes child 0 of the panel, which Main reads back with GetChild (0).
        new GameObject ("Label").AddComponent<Text> ().transform.parent = framerate.transform;
        framerate.AddComponent<ShowFramerate> ();

        // Awake goes out only once every object exists, and the character gets it first.
        foreach (GameObject sceneObject in new GameObject[] { character, circuit, tunnel, framerate }) {
            sceneObject.SendMessage ("Awake");
        }
    }

    static Transform Piece (string name, float length) {
        GameObject piece = new GameObject (name);
        piece.AddComponent<CircuitPiece> ().length = length;
        return piece.transform;
    }

    /// <summary>
    /// Runs frames until the character has run the distance.
    /// </summary>
    public static void Run (float distance) {
        while (character.transform.position.z < distance) {
            // Time is set before the messages so each behaviour reads this frame's values;
            // Time.time starts at 0, so the first frame sees 1/60 s.
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            // The character moves before the managers run, so they react to its new position.
            character.transform.position += Vector3.forward * runSpeed * frameTime;
            circuit.SendMessage ("FixedUpdate");
            tunnel.SendMessage ("FixedUpdate");
            framerate.SendMessage ("Update");
            // Objects destroyed during this frame leave their parents here, so the next frame's
            // passes no longer meet them.
            UnityEngine.Object.EndFrame ();
        }
    }

    static void PrintCircuit () {
        foreach (Transform piece in circuit.transform) {
            string under = "";
            foreach (Transform child in piece) {
                under += " + " + child.name;
            }
            // Every direct child of the circuit needs a CircuitPiece, or the length lookup throws
            // a NullReferenceException.
            Console.WriteLine ("  " + piece.name + " from z " + piece.position.z + ", x " + piece.position.x + ", length " + piece.GetComponent<CircuitPiece> ().length + under);
        }
    }
}
