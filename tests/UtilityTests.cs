/*
 * Checks Utility's helpers with small hand-traced inputs: colours, number ranges and
 * interpolation, angles, timing, the Fader, transform trees, textures, GUI drawing, resources and
 * instantiation, arrays, MD5, materials and language. Each test first sets the static engine state
 * that its helper reads, such as Time.time, Screen size, GUI.color, Resources or the current
 * culture. Near compares vectors component by component within 1e-4 to absorb float rounding.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Utility's helpers, one group a test, with the engine stand-in underneath.
/// </summary>
public class UtilityTests {

    static readonly Vector3 up = new Vector3 (0, 1, 0);

    static void Near (Vector3 expected, Vector3 actual) {
        Assert.Equal (new[] { expected.x, expected.y, expected.z }, new[] { actual.x, actual.y, actual.z }, (a, b) => Mathf.Abs (a - b) < 1e-4f);
    }

    static Transform Child (string name, Transform parent) {
        Transform child = new GameObject (name).transform;
        child.parent = parent;
        return child;
    }

    [Fact]
    public void Colours () {
        // Byte channels are divided by 255, so 51 becomes 0.2.
        Assert.Equal (new Color (1, 0.2f, 0), Utility.ColorRGBInt (255, 51, 0));
        Assert.Equal (new Color (0.2f, 0.2f, 0.2f), Utility.ColorGrey (51));
        // The hex form is six uppercase digits with no alpha, and it survives a round trip through
        // HexToColor.
        Assert.Equal ("FF3300", Utility.ColorToHex (new Color32 (255, 51, 0, 255)));
        Assert.Equal (new Color (1, 0.2f, 0), Utility.HexToColor ("FF3300"));
        Assert.Equal ("1A2B3C", Utility.ColorToHex (Utility.HexToColor ("1A2B3C")));
    }

    [Fact]
    public void Numbers () {
        // Both bounds are accepted in either order and count as inside: 10 lies between 0 and 10,
        // and 11 does not.
        Assert.True (Utility.IsBetween (5, 10, 0));
        Assert.True (Utility.IsBetween (10, 0, 10));
        Assert.False (Utility.IsBetween (11, 0, 10));

        // The result is where the value lies between the first two arguments, and it is clamped at
        // 1 for 20 in 0..10.
        Assert.Equal (0.5f, Utility.Proportion (0, 10, 5));
        Assert.Equal (0.5f, Utility.Proportion (5, 15, 10));
        Assert.Equal (0.5f, Utility.Proportion (-10, 10, 0));
        Assert.Equal (1, Utility.Proportion (0, 10, 20));

        // The result falls from 1 at or below 2 to 0 at or above 10, so 6, halfway along, gives
        // 0.5.
        Assert.Equal (1, Utility.LinearCalculator (1, 2, 10));
        Assert.Equal (0.5f, Utility.LinearCalculator (6, 2, 10));
        Assert.Equal (0, Utility.LinearCalculator (12, 2, 10));

        Assert.Equal (0.5f, Utility.SinTimer (0, 4), 5);
        Assert.Equal (2, Utility.SinTimer (3, 4, 2, 6), 5);

        // Each call moves from the first value toward the second by at most the step: 0 to 10 by 3
        // gives 3, 10 to 0 gives 7, and a step of 30 stops at 10.
        Assert.Equal (3, Utility.FloatInterpolation (0, 10, 3));
        Assert.Equal (7, Utility.FloatInterpolation (10, 0, 3));
        Assert.Equal (10, Utility.FloatInterpolation (0, 10, 30));
        // Per component, x and y move 3 each, but z is only 1 away and stops there.
        Near (new Vector3 (3, -3, 1), Utility.Vector3Interpolation (new Vector3 (0, 0, 0), new Vector3 (10, -10, 1), 3));

        Assert.Equal (3, Utility.VectorMid (new[] { -2f, 4f }));
        // The magnitude is clamped into 1..5 while the direction is kept: length 10 becomes 5, and
        // length 0.5 becomes 1.
        Near (new Vector3 (5, 0, 0), Utility.VectorClamp (new Vector3 (10, 0, 0), 1, 5));
        Near (new Vector3 (0, 1, 0), Utility.VectorClamp (new Vector3 (0, 0.5f, 0), 1, 5));
        // The shorter vector is returned: length 2 against length 3.
        Near (new Vector3 (0, 2, 0), Utility.VectorMinMagnitute (new Vector3 (3, 0, 0), new Vector3 (0, 2, 0)));

        Near (new Vector3 (3, 1, 0), Utility.CirclePosition (new Vector3 (1, 1, 0), 2, 90, 180, 3, 1));
        Near (new Vector3 (1, 3, 0), Utility.CirclePosition (new Vector3 (1, 1, 0), 2, 90, 180, 1, 0));
    }

    [Fact]
    public void Angles () {
        // From 170 to -170 degrees around up, the short way through 180 gives 20, not -340.
        Assert.Equal (90, Utility.SignedAngle (Quaternion.identity, Quaternion.AngleAxis (90, up)), 3);
        Assert.Equal (20, Utility.SignedAngle (Quaternion.AngleAxis (170, up), Quaternion.AngleAxis (-170, up)), 3);

        Assert.Equal (-90, Utility.SignedAngleUP (new Vector3 (0, 5, 1), Vector3.right), 3);
        Assert.Equal (90, Utility.SignedAngleUP (Vector3.right, Vector3.forward), 3);

        Assert.Equal (-90, Utility.SignedAngleLEFT (up, Vector3.forward), 3);
        Assert.Equal (90, Utility.SignedAngleLEFT (Vector3.forward, up), 3);

        // Angles are wrapped before clamping: 270 becomes -90, and -200 becomes 160, which is then
        // clamped to 10.
        Assert.Equal (-90, Utility.ClampAngle (270, -180, 180));
        Assert.Equal (10, Utility.ClampAngle (-200, -10, 10));
        // The range is above 0 and up to 360, so -30 becomes 330 and 0 becomes 360.
        Assert.Equal (10, Utility.ClampAngle360 (370));
        Assert.Equal (330, Utility.ClampAngle360 (-30));
        Assert.Equal (360, Utility.ClampAngle360 (0));
    }

    [Fact]
    public void ElapsedTime () {
        // GetTime returns DateTime ticks taken within the last second.
        long now = Utility.GetTime ();
        Assert.InRange (now, System.DateTime.Now.AddSeconds (-1).Ticks, System.DateTime.Now.Ticks);
        // 15,000,000 ticks at 10,000,000 ticks per second is 1.5 s.
        Assert.Equal (1.5f, Utility.CalcTime (now, now + 15000000));
    }

    [Fact]
    public void Fader () {
        // The Fader reads Time.time. It starts at 10 and lasts 2 s, so time 11 is halfway through
        // the fade.
        Time.time = 10;
        Utility.Fader fader = new Utility.Fader (2);
        fader.StartFadeUp ();
        Time.time = 11;
        // At the halfway point each curve gives its own value: linear and cosine give 0.5,
        // fast-slow gives 0.75, slow-fast gives 0.25 and sine peaks at 1.
        Assert.Equal (0.5f, fader.GetValue ());
        Assert.Equal (0.5f, fader.GetCosValue (), 5);
        Assert.Equal (0.75f, fader.GetFastSlowValue (), 5);
        Assert.Equal (0.25f, fader.GetSlowFastValue (), 5);
        Assert.Equal (1, fader.GetSinValue (), 5);
        Time.time = 13;
        Assert.Equal (1, fader.GetValue ());
        Assert.False (fader.IsFading);

        // Started at time 13 with an argument of 2, the fade-down still reports IsFading at 15 and
        // reaches 0 by 17.
        fader.StartFadeDown (2);
        Time.time = 14;
        Assert.Equal (0.5f, fader.GetValue ());
        Time.time = 15;
        Assert.Equal (1, fader.GetValue ());
        Assert.True (fader.IsFading);
        Time.time = 17;
        Assert.Equal (0, fader.GetValue ());
        Assert.False (fader.IsFading);

        // Built with direction up, duration 2 and a start value of 0.25, the fader shows 0.25 as
        // soon as it starts. StopFade holds that value as time moves on, and Reset (4) returns it
        // to 0 with a new duration.
        fader = new Utility.Fader (Utility.Fader.Directions.up, 2, 0.25f);
        fader.StartFade ();
        Assert.Equal (0.25f, fader.GetValue ());
        fader.StopFade ();
        Time.time = 18;
        Assert.Equal (0.25f, fader.GetValue ());
        fader.Reset (4);
        Assert.Equal (0, fader.GetValue ());
        Assert.Equal (4, fader.Duration);
    }

    [Fact]
    public void TransformTree () {
        // The tree is Root (Player) with child A holding B, and child C (Ignore) holding D. B, C
        // and D carry colliders, and A and D start inactive.
        Transform root = new GameObject ("Root").transform;
        root.tag = "Player";
        Transform a = Child ("A", root);
        Transform b = Child ("B", a);
        Transform c = Child ("C", root);
        Transform d = Child ("D", c);
        c.tag = "Ignore";
        foreach (Transform t in new[] { b, c, d }) {
            t.gameObject.AddComponent<Collider> ();
        }
        a.gameObject.SetActive (false);
        d.gameObject.SetActive (false);

        // Activation reaches B under the inactive A and D under the active C.
        Utility.RecursiveDeepActivation (root);
        Assert.All (new[] { root, a, b, c, d }, t => Assert.True (t.gameObject.activeSelf));

        Assert.Same (b, Utility.RecursiveSearch (root, "B"));
        Assert.Null (Utility.RecursiveSearch (root, "X"));
        // Paths are built from the given root and are empty when no match is found. GetPath starts
        // with a slash from the top of the hierarchy.
        Assert.Equal ("Root/A/B", Utility.FindTransformPath (root, "B"));
        Assert.Equal ("", Utility.FindTransformPath (root, "X"));
        Assert.Equal ("/Root/A/B", b.GetPath ());

        // From the untagged B the answer is Root's tag, Player. An object with no parent gives
        // Untagged.
        Assert.Equal ("Player", Utility.FindUpperDifferentTag (b));
        Assert.Equal ("Untagged", Utility.FindUpperDifferentTag (new GameObject ("Alone").transform));
        // C is Root's second child, so it gets index 1. Root has no parent and gets -1.
        Assert.Equal (1, Utility.FindChildNumber (c));
        Assert.Equal (-1, Utility.FindChildNumber (root));

        // With "Ignore" given, C and everything beneath it keep their trigger off. Without it, all
        // three colliders become triggers.
        Utility.RecursiveColliderSetTrigger (root, true, "Ignore");
        Assert.Equal (new[] { true, false, false }, new[] { b, c, d }.Select (t => t.GetComponent<Collider> ().isTrigger));
        Utility.RecursiveColliderSetTrigger (root, true);
        Assert.All (new[] { b, c, d }, t => Assert.True (t.GetComponent<Collider> ().isTrigger));

        // CopyTransforms snapshots local position and rotation, and PasteTransforms restores B to
        // (1, 2, 3) with no rotation.
        b.localPosition = new Vector3 (1, 2, 3);
        ArrayList saved = Utility.CopyTransforms (root);
        b.localPosition = new Vector3 (7, 7, 7);
        b.localRotation = Quaternion.AngleAxis (90, up);
        Utility.PasteTransforms (root, saved);
        Near (new Vector3 (1, 2, 3), b.localPosition);
        Assert.Equal (Quaternion.identity, b.localRotation);
    }

    [Fact]
    public void Textures () {
        // Every pixel of the new 3 × 2 texture is filled with the given colour.
        Texture2D red = Utility.CreateColouredTexture (3, 2, Color.red);
        Assert.Equal ((3, 2), (red.width, red.height));
        Assert.All (red.GetPixels (0, 0, 3, 2), pixel => Assert.Equal (Color.red, pixel));

        Color black = new Color (0, 0, 0);
        // The linear gradient runs left to right across 32 columns, black at x = 0 and white at x
        // = 31. The radial gradient is black at the centre (16, 16) and white at the corner.
        Texture2D linear = Utility.GenerateGradient (black, Color.white);
        Assert.Equal (black, linear.GetPixels (0, 7, 1, 1)[0]);
        Assert.Equal (Color.white, linear.GetPixels (31, 7, 1, 1)[0]);
        Texture2D radial = Utility.GenerateGradient (black, Color.white, Utility.GradientType.Radial);
        Assert.Equal (black, radial.GetPixels (16, 16, 1, 1)[0]);
        Assert.Equal (Color.white, radial.GetPixels (0, 0, 1, 1)[0]);

        // A null overlay leaves the base untouched.
        Texture2D baseTexture = Utility.CreateColouredTexture (2, 1, Color.red);
        Texture2D over = new Texture2D (2, 1, TextureFormat.ARGB32, false);
        over.SetPixel (1, 0, new Color (0, 0, 1));
        Utility.blendTexture (ref baseTexture, null);
        Assert.Equal (Color.red, baseTexture.GetPixels (1, 0, 1, 1)[0]);
        // Only the overlay pixel that was set replaces the base pixel beneath it. The untouched
        // overlay pixel at (0, 0) leaves red showing.
        Utility.blendTexture (ref baseTexture, over);
        Assert.Equal (new[] { Color.red, new Color (0, 0, 1) }, baseTexture.GetPixels (0, 0, 2, 1));

        // A narrower overlay maps onto the base's bottom-left area. Its pixel (0, 1) lands at
        // index 2 of the base's row-by-row array, and the rest stays red.
        baseTexture = Utility.CreateColouredTexture (2, 2, Color.red);
        over = new Texture2D (1, 2, TextureFormat.ARGB32, false);
        over.SetPixel (0, 1, new Color (0, 0, 1));
        Utility.blendTexture (ref baseTexture, over);
        Assert.Equal (new[] { Color.red, Color.red, new Color (0, 0, 1), Color.red }, baseTexture.GetPixels (0, 0, 2, 2));
    }

    [Fact]
    public void GuiDrawing () {
        Texture2D texture = new Texture2D (1, 1, TextureFormat.ARGB32, false);
        GUI.color = Color.red;
        // The rect is centred on (100, 50): it is 20 wide and 20 × 2 = 40 high, so it starts at
        // (90, 30). The draw uses white at alpha 0.5, and GUI.color is put back to red afterwards.
        Assert.Equal (new Rect (90, 30, 20, 40), Utility.DrawQuadTexture (100, 50, 20, texture, 0.5f, 2));
        Assert.Equal (new Rect (90, 30, 20, 40), GUI.lastPosition);
        Assert.Same (texture, GUI.lastTexture);
        Assert.Equal (new Color (1, 1, 1, 0.5f), GUI.lastColor);
        Assert.Equal (Color.red, GUI.color);
        // Without the extra arguments, the draw uses opaque white.
        Utility.DrawQuadTexture (0, 0, 2, texture);
        Assert.Equal (new Color (1, 1, 1, 1), GUI.lastColor);

        // The screen is 800 × 600 and the rect spans x from -50 to 150 and y from 500 to 700, so
        // it sticks out to the left and past the bottom.
        Screen.width = 800;
        Screen.height = 600;
        Rect position = new Rect (-50, 500, 200, 200);
        Utility.DrawClampedTexture (position, Utility.VerticalClamp.None, Utility.HorizontalClamp.None, texture);
        Assert.Equal ((position, new Rect (0, 0, 1, 1)), (GUI.lastPosition, GUI.lastTexCoords));
        // Cropping to the screen cuts 50 from the left, giving x 0 and width 150, with u from
        // 50/200 = 0.25 over 0.75. It also cuts at y = 600, giving height 100, with v from 0.5
        // over 0.5.
        Utility.DrawClampedTexture (position, Utility.VerticalClamp.Down, Utility.HorizontalClamp.Left, texture);
        Assert.Equal ((new Rect (0, 500, 150, 100), new Rect (0.25f, 0.5f, 0.75f, 0.5f)), (GUI.lastPosition, GUI.lastTexCoords));
        // Stretching to the far edges gives width 800 + 50 = 850 and height 700 from y = 0. The
        // coordinates grow to 850/200 = 4.25 and 700/200 = 3.5, so the texture repeats.
        Utility.DrawClampedTexture (position, Utility.VerticalClamp.Up, Utility.HorizontalClamp.Right, texture);
        Assert.Equal ((new Rect (-50, 0, 850, 700), new Rect (0, 0, 4.25f, 3.5f)), (GUI.lastPosition, GUI.lastTexCoords));
        // Both clamps fill the screen exactly, with coordinates starting at (0.25, 0.5) and
        // spanning 800/200 = 4 and 600/200 = 3.
        Utility.DrawClampedTexture (position, Utility.VerticalClamp.Both, Utility.HorizontalClamp.Both, texture);
        Assert.Equal ((new Rect (0, 0, 800, 600), new Rect (0.25f, 0.5f, 4, 3)), (GUI.lastPosition, GUI.lastTexCoords));
    }

    [Fact]
    public void ResourcesAndInstantiation () {
        // LoadSprite skips the texture stored first and returns the first sprite, or the one whose
        // name matches, and null when no name matches.
        Sprite first = new Sprite { name = "first" };
        Sprite second = new Sprite { name = "second" };
        Resources.Put ("Sheet", new Texture2D (2, 1, TextureFormat.ARGB32, false));
        Resources.Put ("Sheet", first);
        Resources.Put ("Sheet", second);
        Assert.Same (first, Utility.LoadSprite ("Sheet"));
        Assert.Same (second, Utility.LoadSprite ("Sheet", "second"));
        Assert.Null (Utility.LoadSprite ("Sheet", "third"));

        GameObject crate = new GameObject ("Crate");
        crate.tag = "Box";
        crate.AddComponent<CircuitPiece> ().length = 7;
        crate.transform.position = new Vector3 (5, 0, 0);
        Child ("Lid", crate.transform).localPosition = up;
        Resources.Put ("Crate", crate);
        Transform parent = new GameObject ("Parent").transform;
        parent.position = new Vector3 (0, 0, 10);

        // Loading by path clones the object as "Crate(Clone)" with the same tag, under the given
        // parent and at its position. The child keeps its local offset, components are copies
        // rather than shared, and the prefab itself stays unparented.
        Transform copy = Utility.Instantiate ("Crate", parent);
        Assert.Equal (("Crate(Clone)", "Box", parent), (copy.name, copy.tag, copy.parent));
        Near (new Vector3 (0, 0, 10), copy.position);
        Near (new Vector3 (0, 1, 10), copy.FindChild ("Lid").position);
        Assert.Equal (7, copy.GetComponent<CircuitPiece> ().length);
        Assert.NotSame (crate.GetComponent<CircuitPiece> (), copy.GetComponent<CircuitPiece> ());
        Assert.Null (crate.transform.parent);

        // An explicit position overrides the parent's. With no parent, the clone keeps the
        // prefab's own position.
        copy = Utility.Instantiate (crate.transform, new Vector3 (1, 2, 3), parent);
        Assert.Same (parent, copy.parent);
        Near (new Vector3 (1, 2, 3), copy.position);
        copy = Utility.Instantiate (crate.transform);
        Assert.Null (copy.parent);
        Near (new Vector3 (5, 0, 0), copy.position);
    }

    [Fact]
    public void Arrays () {
        // Indices 0 to 9 are filled in order. Shuffling keeps the same set of values.
        int[] vector = new int[10];
        Utility.InitializeVector (vector);
        Assert.Equal (Enumerable.Range (0, 10), vector);
        Utility.ShuffleVector (vector);
        Assert.Equal (Enumerable.Range (0, 10), vector.OrderBy (i => i));

        // Only as many elements are copied as both arrays hold: two into three, and three out of
        // four.
        object[] dest = { "x", "y", "z" };
        Utility.CopyVector (new object[] { "a", "b" }, dest);
        Assert.Equal (new object[] { "a", "b", "z" }, dest);
        Utility.CopyVector (new object[] { "c", "d", "e", "f" }, dest);
        Assert.Equal (new object[] { "c", "d", "e" }, dest);

        UnityEngine.Object[] elements = { new Sprite (), new Sprite () };
        Assert.Contains (Utility.RandomElement (elements), elements);
    }

    [Fact]
    public void Md5MaterialAndLanguage () {
        // The digest is lowercase hex, and a length of 8 keeps its first eight characters.
        Assert.Equal ("900150983cd24fb0d6963f7d28e17f72", Utility.Md5Sum ("abc"));
        Assert.Equal ("90015098", Utility.Md5Sum ("abc", 8));

        // The material's shader is found by the name Diffuse, and its colour is set.
        Material material = Utility.GenerateMaterialOfColor (Color.green);
        Assert.Equal (("Diffuse", Color.green), (material.shader.name, material.color));

        // fr-FR climbs to neutral French, and the invariant culture maps to Unknown. The original
        // culture is restored so later tests see the machine's own culture again.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo ("fr-FR");
        Assert.Equal (SystemLanguage.French, Utility.GetApplicationSystemLanguage ());
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal (SystemLanguage.Unknown, Utility.GetApplicationSystemLanguage ());
        CultureInfo.CurrentCulture = culture;
    }
}
