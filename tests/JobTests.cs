/*
 * Drives the game's scripts through the scene and frame loop that Program sets up, and checks four
 * jobs: the circuit laid ahead of the character, its reset, the streaming tunnel and the framerate
 * display. Each test starts from Program.BuildScene, then advances with Program.Run or sends
 * Update straight to one object, and reads the resulting transforms and UI components. Parallel
 * test runs are turned off for the assembly because the scene, Time, GUI and Resources are static
 * state that every test shares.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The scripts' jobs, run through the scene and frame loop that the example hosts.
/// </summary>
public class JobTests {

    /// <summary>
    /// Tolerance for float gaps and positions, so pieces that meet exactly still pass after
    /// rounding.
    /// </summary>
    const float eps = 0.01f;

    /// <summary>
    /// Instantiated pieces carry a "(Clone)" suffix, so "NarrowCap(Clone)" compares as "NarrowCap".
    /// </summary>
    static string Kind (Transform piece) {
        return piece.name.Replace ("(Clone)", "");
    }

    /// <summary>
    /// Transition pieces such as NormalToNarrow contain "To" and are not counted as steps.
    /// </summary>
    static int Steps (Transform circuit) {
        return circuit.Cast<Transform> ().Count (piece => !Kind (piece).Contains ("To"));
    }

    /// <summary>
    /// Checks the circuit's rules piece by piece from z = 0 and returns the kinds of piece, cap and fill it holds.
    /// </summary>
    static HashSet<string> CheckCircuit (Transform circuit) {
        HashSet<string> seen = new HashSet<string> ();
        string last = "Normal";
        float end = 0;
        foreach (Transform piece in circuit) {
            string kind = Kind (piece);
            // The gap is measured from where the previous piece ends, and the first piece is
            // measured from z = 0.
            float gap = piece.position.z - end;
            string[] under = piece.Cast<Transform> ().Select (Kind).ToArray ();
            // A jump pad floats 2 to 5 units after the previous end, may sit up to 4 units to
            // either side, and holds no children.
            if (kind == "JumpPad") {
                Assert.InRange (gap, 2 - eps, 5 + eps);
                Assert.InRange (piece.position.x, -4, 4);
                Assert.Empty (under);
            } else if (gap < eps) {
                Assert.True (gap > -eps && last != "JumpPad", kind + " overlaps or follows a jump pad without a gap");
                Assert.Equal (last.EndsWith ("Narrow"), kind.StartsWith ("Narrow"));
                Assert.Equal (last == "Fork" && kind != "Fork" ? new[] { "FillFork" } : new string[0], under);
            } else {
                Assert.InRange (gap, 5 - eps, 15 + eps);
                Assert.DoesNotContain ("To", kind);
                Assert.Equal (new[] { kind + "Cap" }, under);
            }
            // Only jump pads may leave the centre line.
            Assert.True (kind == "JumpPad" || piece.position.x == 0);
            seen.Add (kind);
            seen.UnionWith (under);
            last = kind;
            // The next gap is measured from this piece's z plus its CircuitPiece length.
            end = piece.position.z + piece.GetComponent<CircuitPiece> ().length;
        }
        return seen;
    }

    [Fact]
    public void CircuitIsLaidAheadOfTheRunningCharacter () {
        Program.BuildScene ();
        Transform circuit = Program.circuit.transform;
        // A freshly built scene starts with three steps, whatever transitions lie between them.
        Assert.Equal (3, Steps (circuit));
        CheckCircuit (circuit);

        Program.Run (10000);
        HashSet<string> seen = CheckCircuit (circuit);
        Assert.Subset (seen, new HashSet<string> { "Normal", "Narrow", "Fork", "JumpPad", "NormalToNarrow", "NarrowToNormal", "NormalCap", "NarrowCap", "ForkCap", "FillFork" });
        // After the long run the rules still hold, only known kinds appear, and the far end of the
        // last piece lies 99 to 175 units ahead of the character.
        Transform lastPiece = circuit.GetChild (circuit.childCount - 1);
        float ahead = lastPiece.position.z + lastPiece.GetComponent<CircuitPiece> ().length - Program.character.transform.position.z;
        Assert.InRange (ahead, 99, 175);
    }

    [Fact]
    public void ResetLaysANewCircuitFromTheStart () {
        Program.BuildScene ();
        Program.Run (1000);
        Transform circuit = Program.circuit.transform;
        Transform[] old = circuit.Cast<Transform> ().ToArray ();

        // EndFrame runs before the checks so that removed pieces already count as destroyed when
        // Assert.False tests them.
        SequenceManager.instance.Reset ();
        UnityEngine.Object.EndFrame ();

        // None of the old pieces may survive, and the new circuit again starts with three steps.
        Assert.Empty (circuit.Cast<Transform> ().Intersect (old));
        Assert.All (old, piece => Assert.False (piece));
        Assert.Equal (3, Steps (circuit));
        CheckCircuit (circuit);
    }

    [Fact]
    public void TunnelStreamsFromItsFurthestPiece () {
        Program.BuildScene ();
        // An extra tunnel piece at z = 300 is added, and Awake is sent again so the manager takes
        // it into account.
        Utility.Instantiate (Program.tunnel.GetComponent<TunnelManager> ().tunnelPiece, new Vector3 (0, 0, 300), Program.tunnel.transform);
        Program.tunnel.SendMessage ("Awake");

        Program.Run (1000);
        float[] z = Program.tunnel.transform.Cast<Transform> ().Select (piece => piece.position.z).ToArray ();
        // New pieces follow the furthest one 200 apart: with four pieces, z reads 0, 300, 500,
        // 700.
        Assert.Equal (new float[] { 0 }.Concat (Enumerable.Range (0, z.Length - 1).Select (i => 300 + 200f * i)), z);
        Assert.InRange (z.Last () - Program.character.transform.position.z, 700, 900);
    }

    /// <summary>
    /// Sets deltaTime and sends Update to the framerate object alone, once per frame, so only these
    /// intervals feed the display.
    /// </summary>
    static void Frames (float deltaTime, int count) {
        for (int i = 0; i < count; i++) {
            Time.deltaTime = deltaTime;
            Program.framerate.SendMessage ("Update");
        }
    }

    [Fact]
    public void FramerateShowsTheMeanOfEachInterval () {
        Program.BuildScene ();
        Text label = Program.framerate.transform.GetChild (0).GetComponent<Text> ();
        Image panel = Program.framerate.GetComponent<Image> ();

        // The label is still empty after 0.125 + 0.0625 = 0.1875 s.
        Frames (0.125f, 1);
        Frames (0.0625f, 1);
        Assert.Null (label.text);
        // The third frame brings the total to 0.25 s. The expected value is the mean of the
        // per-frame rates, 8, 16 and 16 fps, which averages 13.33 and shows as 13, and not 3
        // frames in 0.25 s, which would be 12. At 13 the panel is red at half alpha.
        Frames (0.0625f, 1);
        Assert.Equal ("13", label.text);
        Assert.Equal (new Color (1, 0, 0, 0.5f), panel.color);
        // A single 0.125 s frame leaves both the label and the colour unchanged.
        Frames (0.125f, 1);
        Assert.Equal ("13", label.text);
        Assert.Equal (new Color (1, 0, 0, 0.5f), panel.color);

        // Each batch of fps frames of 1/fps seconds spans one second and shows exactly fps. The
        // panel is yellow at 25, white at 35 and green at 50, always at half alpha.
        foreach ((int fps, Color color) in new[] { (25, Color.yellow), (35, Color.white), (50, Color.green) }) {
            Frames (1f / fps, fps);
            Assert.Equal (fps.ToString (), label.text);
            Assert.Equal (new Color (color.r, color.g, color.b, 0.5f), panel.color);
        }
    }
}
