using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;

public static class Utility
{

    #region Pseudo properties
    public static Color white = new Color(1f,1f,1f,1f);
    public static Color whiteTransp = new Color(1f,1f,1f,0f);
    public static Color black = new Color(0f,0f,0f,1f);
    public static Color blackTransp = new Color(0f,0f,0f,0f);
    #endregion
    #region Methods

    //returns true if value is between the two values passed, both included
    public static bool IsBetween(float value, float thresholdA,float thresholdB){
        // The thresholds may come in either order. IsBetween(5, 10, 0) is true.
        if (thresholdA > thresholdB){
            float aux = thresholdA;
            thresholdA = thresholdB;
            thresholdB = aux;
        }

        return (value >= thresholdA && value <= thresholdB);
    }

    public static long GetTime()
    {
        return DateTime.Now.Ticks;
    }

    public static float CalcTime(long timeFrom, long timeTo)
    {
        var timeElapsed = new TimeSpan(timeTo - timeFrom);
        // Ticks are 100 ns units, so 15,000,000 ticks give 1.5 seconds.
        return ((float)timeElapsed.TotalMilliseconds) / 1000;
    }

    /// <summary>
    /// Returns a color from 0-255 red, green and blue values.
    /// </summary>
    public static Color ColorRGBInt(int r, int g, int b)
    {
        // The three-argument Color constructor sets alpha to 1.
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    /// <summary>
    /// Returns a grey color from a 0-255 value.
    /// </summary>
    public static Color ColorGrey(int value)
    {
        return new Color(value / 255f, value / 255f, value / 255f);
    }

    /// <summary>
    /// Returns the value proportion between min and max, clamped between 0 and 1.
    /// </summary>
    public static float Proportion(float min, float max, float value)
    {
        if (min < 0)
        {
            // The shift keeps differences unchanged. Proportion(-10, 10, 0) becomes (0, 20, 10),
            // giving 0.5.
            max -= min;
            value -= min;
            min = 0;
        }
        return Mathf.Clamp01((value - min) / (max - min));
    }

    /// <summary>
    /// Returns 1 below maxInt, decreasing linearly to 0 at zeroDistance.
    /// </summary>
    public static float LinearCalculator(float value, float maxInt, float zeroDistance)
    {
        if (value < maxInt)
            return 1f;

        // Falls linearly between maxInt and zeroDistance. With maxInt 10 and zeroDistance 20, a
        // value of 15 gives 0.5.
        return Mathf.Clamp01(-((value - maxInt) / (zeroDistance - maxInt)) + 1f);
    }

    /// <summary>
    /// Activates the gameObject and all his children.
    /// </summary>
    public static void RecursiveDeepActivation (Transform tras)
    {
        tras.gameObject.SetActive (true);

        foreach (Transform child in tras)
        {
            RecursiveDeepActivation (child);
        }
    }

    /// <summary>
    /// Returns the color as a hex string (RRGGBB).
    /// </summary>
    public static string ColorToHex(Color32 color)
    {
        // Color32 components are bytes, and X2 gives two uppercase digits each. Alpha is dropped,
        // e.g. (255, 128, 0) gives "FF8000".
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return hex;
    }

    /// <summary>
    /// Returns the color of a hex string (RRGGBB).
    /// </summary>
    public static Color HexToColor(string hex)
    {
        // Needs at least six hex digits with no prefix; shorter input throws. Alpha is always 255.
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }


    #region Angles

    /// <summary>
    /// Returns the signed angle on the up vector plane.
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="rotationA">Rotation a.</param>
    /// <param name="rotationB">Rotation b.</param>
    public static float SignedAngle(Quaternion rotationA, Quaternion rotationB)
    {
        Vector3 forwardA = rotationA * Vector3.forward;
        Vector3 forwardB = rotationB * Vector3.forward;
        // Atan2(x, z) gives the heading in degrees measured from +Z toward +X. DeltaAngle then
        // returns the shortest signed difference in [-180, 180].
        float angleA = Mathf.Atan2(forwardA.x, forwardA.z) * Mathf.Rad2Deg;
        float angleB = Mathf.Atan2(forwardB.x, forwardB.z) * Mathf.Rad2Deg;
        return Mathf.DeltaAngle(angleA, angleB);
    }

    /// <summary>
    /// Returns the signed angle on the up(y) vector plane.
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="vectorA">Vector a.</param>
    /// <param name="vectorB">Vector b.</param>
    public static float SignedAngleUP(Vector3 vectorA, Vector3 vectorB)
    {
        vectorA.y = 0;
        vectorB.y = 0;
        float angle = Vector3.Angle(vectorA, vectorB);
        // With Unity's left-handed cross product, B to the right of A viewed from above gives a
        // positive y, and the angle is negated. So (forward, right) gives -90 here but +90 from
        // SignedAngle.
        if (Vector3.Cross(vectorA, vectorB).y > 0)
        {
            angle = -angle;
        }

        return angle;
    }

    /// <summary>
    /// Returns the angle between the vectors, negative if the first one is higher.
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="vectorA">Vector a.</param>
    /// <param name="vectorB">Vector b.</param>
    public static float SignedAngleLEFT(Vector3 vectorA, Vector3 vectorB)
    {
        float angle = Vector3.Angle(vectorA, vectorB);
        // The sign depends only on the y components, not on the side the vectors lie on.
        if(vectorA.y > vectorB.y)
        {
            angle = -angle;
        }

        return angle;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // A single wrap only normalises inputs within [-540, 540]. For example, 270 becomes -90
        // before clamping.
        if (angle < -180f) angle += 360f;
        if (angle > 180f) angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

    public static float ClampAngle360(float angle)
    {
        // Results lie in (0, 360]: 370 gives 10, -30 gives 330, and 0 or -360 give 360.
        if (angle > 0)
            return angle % 360; 
        else
            return 360 - (-angle % 360);
    }

    #endregion

    public struct EvadePoint{
        public Vector3 centre;
        public float dimension;
        public float intensity;
    }

    public class Fader
    {
        public enum Directions { up = 1, down = -1 };

        private bool fading;
        
        private Directions direction = Directions.up;

        private float duration = 1f;

        private float faderTimer;

        private float startValue;

        private float fader;

        private int repetition;

        public Fader()
        {
            this.fading = false;
            this.direction = Directions.up;
            this.duration = 1;
        }

        public Fader(float duration)
        {
            this.fading = false;
            this.startValue = 0;
            this.direction = Directions.up;
            this.duration = duration;
        }

        [Obsolete]
        public Fader(float startValue, Directions direction, float duration)
        {
            this.fading = false;
            this.startValue = startValue;
            this.direction = direction;
            this.duration = duration;
        }

        public Fader(Directions direction, float duration=1, float percentCompleted=0)
        {
            this.fading = false;
            this.startValue = Mathf.Clamp01(percentCompleted);
            this.direction = direction;
            this.duration = duration;
        }

        public bool IsFading
        {
            get { return fading; }
        }

        public Directions Direction
        {
            set { this.direction = value; }
            get { return this.direction; }
        }

        public float Duration
        {
            set { this.duration = value; }
            get { return this.duration; }
        }

        public void Reset(float newDuration = -1) 
        {
            // -1 means keep the current duration.
            if(newDuration != -1)
                this.duration = newDuration;
            
            this.fading = false;
            this.startValue = 0; 
            this.fader = 0; 
        }
        
        public float UpdateVal()
        {
            if (fading)
            {
                fader = (Time.time - faderTimer) / duration;
                
                if (fader >= 1)
                {
                    // StartFade leaves repetition as it was. Any count of 1 or less ends the fade
                    // at its first completion.
                    repetition--;

                    if (repetition <= 0)
                    {
                        fader = 1;
                        fading = false;
                    }
                    else
                    {
                        // Restarts from zero for the next repetition. Overshoot past 1 is
                        // discarded.
                        fader = 0; 
                        faderTimer = Time.time;
                    }
                }
            }
            return fader;
        }

        public void StartFade()
        {
            fading = true;
            // The timer is backdated so the fade starts partway through. A startValue of 0.25 with
            // duration 2 starts 0.5 s in, at 0.25.
            faderTimer = Time.time - (Mathf.Clamp01(startValue) * duration);
        }

        public void StartFadeUp(int rep=1)
        {
            fading = true;
            direction = Directions.up;
            startValue = 0;
            faderTimer = Time.time - (Mathf.Clamp01(startValue) * duration);
            
            repetition = rep;
        }

        public void StartFadeDown(int rep=1)
        {
            fading = true;
            direction = Directions.down;
            startValue = 0;
            faderTimer = Time.time - (Mathf.Clamp01(startValue) * duration);
            repetition = rep;
        }

        public void StopFade()
        {
            fading = false;
        }

        public float GetValue()
        {
            float value = UpdateVal();
            // A down fade mirrors the same progress, running from 1 to 0.
            return (direction == Directions.up) ? value : 1-value;
        }
        
        public float GetCosValue()
        {
            // Eases in and out: 0, 0.5 and 1 map to 0, 0.5 and 1.
            return (1-Mathf.Cos(GetValue()*Mathf.PI))/2;
        }

        public float GetFastSlowValue() // fast at begining
        {
            // 0.5 maps to 0.75.
            return 1f-Mathf.Pow(GetValue() - 1,2);
        }

        public float GetSlowFastValue() // slow at begining
        {
            // 0.5 maps to 0.25.
            return Mathf.Pow(GetValue(),2);
        }

        public float GetSinValue()
        {
			// Rises to 1 at the midpoint and returns to 0 at the end.
			return Mathf.Clamp01(Mathf.Sin (GetValue () * Mathf.PI));
        }
    }

    /// <summary>
    /// Returns a vector3 interpolation between the his values.
    /// </summary>
    /// <returns>The value.</returns>
    public static Vector3 Vector3Interpolation(Vector3 from, Vector3 to, float t)
    {
        // Each axis steps independently, so the path is not a straight line unless the axis
        // distances match.
        from.x = FloatInterpolation(from.x, to.x, t);
        from.y = FloatInterpolation(from.y, to.y, t);
        from.z = FloatInterpolation(from.z, to.z, t);

        return from;
    }

    /// <summary>
    /// Returns one random element inside the array of objects.
    /// </summary>
    /// <returns>The value.</returns>
    public static UnityEngine.Object RandomElement(UnityEngine.Object[] vector)
    {
        int index = UnityEngine.Random.Range(0, vector.Length);
        if (index == vector.Length)
            index = 0;

        return vector[index];
    }

    /// <summary>
    /// Makes a interpolation between the first value given and the second, this include in the time it takes 
    /// to execute.
    /// Returns the value interpolated.
    /// </summary>
    /// <returns>The value.</returns>
    public static float FloatInterpolation (float from, float to, float t)
    {
        float dif = to - from;

        // t is an absolute step toward the target, not a fraction. From 0 toward 1, a t of 0.3
        // gives 0.3; from 0.9 it stops at 1. Equal values stay put even though Mathf.Sign(0) is 1.
        from = Mathf.Clamp(from + t*Mathf.Sign(dif),Mathf.Min(from,to),Mathf.Max(from,to));

        return from;
    }

    /// <summary>
    /// Sets the status of the Colliders fo the gameObject and his child IsTrigger to the value given.
    /// </summary>
    public static void RecursiveColliderSetTrigger (Transform tras, bool value, params string[] exludeTag)
    {
        // A matching tag skips this transform and its whole subtree.
        if (exludeTag.Length > 0){
            foreach(string exTag in exludeTag){
                if (tras.tag == exTag)
                    return;
            }
        }
        Collider coll = tras.GetComponent<Collider> ();
        
        if (coll)
        {
            coll.isTrigger = value;
        }
        
        foreach (Transform child in tras)
        {
            RecursiveColliderSetTrigger (child, value, exludeTag);
        }
    }

    /// <summary>
    /// Generate a Material with a diffuse shader using the color param.
    /// </summary>
    /// <returns>The material.</returns>
    public static Material GenerateMaterialOfColor (Color colorMat)
    {
        Material rmat = new Material(Shader.Find ("Diffuse"));
        rmat.color = colorMat;
        
        return rmat;
    }

    /// <summary>
    /// Returns an int with the number of child in his parent relative position.
    /// If the Transform has no parent return -1.
    /// </summary>
    /// <returns>An int value of child number.</returns>
    public static int FindChildNumber (Transform transform)
    {
        Transform parent = transform.parent;
        
        if (parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild (i) == transform)
                    return i;
            }
        }
        return -1;
    }



    /// <summary>
    /// Search in depth the child with the name given, including the first children.
    /// </summary>
    /// <returns>The Transform finded or null</returns>
    public static Transform RecursiveSearch (Transform tras, string name)
    {
        // FindChild looks at direct children only. Deeper levels are searched depth-first, and the
        // first match wins.
        Transform firstSearch = tras.FindChild (name);
        Transform result = null;
        if (firstSearch)
        {
            result = firstSearch;
        } else
        {
            foreach (Transform child in tras)
            {
                Transform tempResult = RecursiveSearch (child, name);
                if (tempResult != null)
                {
                    result = tempResult;
                    break;
                }
            }
        }
        
        return result;
    }

    /// <summary>
    /// Copy elements of source array into the beginning of dest array
    /// </summary>
    public static void CopyVector (object[] source, object[] dest)
    {
        // Copies only as many elements as the shorter array holds. The rest of dest is left
        // unchanged.
        int l = Mathf.Min (source.Length, dest.Length);
        for (int i = 0; i < l; i++)
            dest [i] = source [i];
    }

    /// <summary>
    /// Get position with angles array.
    /// Return a Vector3 that is the position on the circle of what has been passed.  
    /// </summary>
    /// <returns>The position.</returns>
    public static Vector3 CirclePosition (Vector3 objPosition, float distance, float from, float angle, int maxNumber, int number)
    {
        // Spreads maxNumber points evenly over angle degrees, starting at from and turning about
        // Z. With from 90, angle 180 and maxNumber 3, the points sit at 90, 0 and -90. A single
        // point always sits at from.
        return objPosition
        + Quaternion.AngleAxis (from
            - (maxNumber > 1 ? angle / (maxNumber - 1) * number : 0),
            Vector3.forward) * Vector3.right
            * distance;
    }

    /// <summary>
    /// Make the mid of the values in the array.
    /// </summary>
    /// <returns>The mid.</returns>
    public static float VectorMid (float[] vector)
    {
        float result = 0;
        for (int i = 0; i < vector.Length; i++)
        {
            // Averages absolute values, so [-2, 4] gives 3. An empty array gives NaN.
            result += Mathf.Abs (vector [i]);
        }
        return result / vector.Length;
    }


    /// <summary>
    /// Return the path of the transform with the name given.
    /// </summary>
    /// <returns>The transform path.</returns>
    public static string FindTransformPath (Transform root, string name)
    {
        Transform tras = RecursiveSearch (root, name);

        if (tras != null)
        {
            string path = tras.name;
            // The walk stops at root, so the path includes root's name as its first segment.
            while (tras != root && tras.parent != null)
            {
                tras = tras.parent;
                path = tras.name + "/" + path;
            }
            return path;
        } else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Searchs in the tree upwards to find a Tag different to the one specified by the user. 
    /// If no difTag is found, return the Untagged env but the variable still being "difTag".
    /// If is specified, the difTag will be expected to be one of the possibles results.
    /// </summary>
    /// <returns>Tag.</returns>
    /// <param name="difTag">Expected tag.</param>
    public static string FindUpperDifferentTag (Transform obj, string difTag = "Untagged")
    {
        if (obj.tag != difTag)
        {
            return obj.tag;
        }
        else if (obj.parent != null)
        {
            obj = obj.parent;
            return FindUpperDifferentTag (obj, difTag);
        }
        return difTag;
    }

    /// <summary>
    /// Modidy the Texture2D passed for and overlay for the pass texture2D.
    /// </summary>
    /// <param name="Texture2D">Texture2D Ref.</param>
    public static void blendTexture(ref Texture2D baseTexture, Texture2D overTexture)
    {
        if (overTexture == null)
            return;
        
        Color[] colorsBT = baseTexture.GetPixels(0, 0, baseTexture.width, baseTexture.height);
        Color[] colorsOT = overTexture.GetPixels(0, 0, overTexture.width, overTexture.height);
        
        for (int c = 0; c < colorsBT.Length; c++)
        {
            // The base texture index is split into column and row. Pixels outside the overlay's
            // size are left untouched.
            int x = c % baseTexture.width, y = c / baseTexture.width;
            if (x >= overTexture.width || y >= overTexture.height)
                continue;
            int o = y * overTexture.width + x;
            float alpha = colorsOT[o].a;
            // When alpha is 0 this divides by zero, but the result is only used under the check
            // below.
            Color colorAux = (colorsOT[o] - (Color.white * (1f - alpha))) / (alpha);
            
            if (alpha != 0)
            {
                colorsBT[c] = (colorsBT[c] * (1f - alpha)) + (colorAux * alpha);
            }
            
            // Alpha is added rather than blended, capped at 1.
            colorsBT[c].a = Mathf.Clamp(colorsBT[c].a + alpha, 0f, 1f);
        }
        baseTexture.SetPixels(0, 0, baseTexture.width, baseTexture.height, colorsBT);
        baseTexture.Apply();
    }

    /// <summary>
    /// Create a texture2D and fill with the color passed in both dimensions specified.
    /// </summary>
    /// <returns>The tested texture2 d.</returns>
    public static Texture2D CreateColouredTexture(int width, int height, Color color)
    {
        Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
        
        for (int x = 0; x < width; ++x)
        {
            for (int y = 0; y < height; ++y)
            {
                tex.SetPixel(x, y, color);
            }
        }
        tex.Apply();
        
        return tex;
    }

    public enum GradientType
    {
        Linear,
        Radial
    }

    /// <summary>
    /// Generate a gradient between the color given (start - end) using the gradient type provided.
    /// </summary>
    /// <returns>The gradient.</returns>
    public static Texture2D GenerateGradient(Color startColor, Color endColor, GradientType gradientType = GradientType.Linear)
    {
        float textureDimension = 32f;
        Texture2D texture = new Texture2D((int)textureDimension, (int)textureDimension, TextureFormat.RGB24, true);
        // Half the diagonal, about 22.6 for a 32-pixel texture, so corners reach close to
        // endColor.
        float maxDistance = Mathf.Sqrt((2f * Mathf.Pow(textureDimension * 0.5f, 2)));
        for (int i = 0; i < textureDimension; i++)
        {
            for (int j = 0; j < textureDimension; j++)
            {
                switch (gradientType)
                {
                    case GradientType.Linear:
                        // Varies along the first axis only: column 0 gets startColor and column 31
                        // gets endColor.
                        texture.SetPixel(i, j, Color.Lerp(startColor, endColor, ((i) / (textureDimension - 1))));
                        break;
                    
                    case GradientType.Radial:
                        texture.SetPixel (i, j, Color.Lerp (startColor, endColor, Vector2.Distance (new Vector2 (textureDimension / 2f, textureDimension / 2f), new Vector2 (i, j)) / maxDistance));
                        break;
                }
            }
        }
        
        texture.filterMode = FilterMode.Trilinear;
        texture.wrapMode = TextureWrapMode.Clamp;
        
        texture.Apply();
        
        return texture;
    }

    /// <summary>
    /// Draws a texture into a square 
    /// </summary>
    /// <param name="alpha">Transparency of the draw.</param>
    public static Rect DrawQuadTexture(float x, float y, float dimension, Texture2D texture, float alpha = -1, float ratio = 1)
    {
        // -1 means keep the current GUI alpha. The GUI color is restored after drawing.
        if (alpha == -1) alpha = GUI.color.a;
        Color myGuiColor = GUI.color;
        GUI.color = new Color(1, 1, 1, alpha);
        // The rect is centred on x and y, and its height is scaled by ratio.
        Rect rectAux = new Rect(x - (dimension / 2), y - (dimension / 2) * ratio, dimension, dimension * ratio);
        GUI.DrawTexture(rectAux, texture);
        GUI.color = myGuiColor;

        return rectAux;
    }

    /// <summary>
    /// Suffles the vector with random reference with a figure length.
    /// </summary>
    public static void ShuffleVector(int[] vec)
    {
        for (int i = 0; i < vec.Length; i++)
        {
            int rnd = UnityEngine.Random.Range(0, vec.Length);
            int aux = vec[i];
            vec[i] = vec[rnd];
            vec[rnd] = aux;
        }
    }

    /// <summary>
    /// Initializes vector with numbers of the vector size.
    /// </summary>
    public static void InitializeVector(int[] vec)
    {
        for (int i = 0; i < vec.Length; i++)
        {
            vec[i] = i;
        }
    }

    /// <summary>
    /// Copy the transform and his children and return in a ArrayList.
    /// </summary>
    public static ArrayList CopyTransforms (Transform transf)
    {
        ArrayList memTransfList = new ArrayList ();

        // The list is in pre-order: each parent comes before its children.
        memTransfList.Add (new MemTransform (transf.name, transf.transform.localPosition, transf.transform.localRotation));
        for (int c = 0; c < transf.childCount; c++)
        {
            ArrayList auxList = CopyTransforms (transf.GetChild(c));
            for (int i = 0; i < auxList.Count; i++)
            {
                memTransfList.Add (auxList [i]);
            }
        }

        return memTransfList;
    }
    /// <summary>
    /// Paste a ArrayList of transform into the current matching transform.
    /// It look to a transform and his node, and that space tree should match the one of the ArrayList provided.
    /// </summary>
    public static void PasteTransforms (Transform mainTransform, ArrayList memTransform)
    {
        for (int i = 0; i < memTransform.Count; i++)
        {
            MemTransform aux = (MemTransform)memTransform [i];
            // Transforms are matched by name, so duplicate names all resolve to the first found.
            // Names missing from the tree are skipped.
            Transform myAux = RecursiveSearch (mainTransform, aux.name);
            if (myAux != null)
            {
                myAux.transform.localPosition = aux.localPosition;
                myAux.transform.localRotation = aux.localRotation;
            }
        }
    }

    private class MemTransform
    {
        public string name;
        public Vector3 localPosition;
        public Quaternion localRotation;

        public MemTransform(string name, Vector3 localPosition, Quaternion localRotation)
        {
            this.name = name;
            this.localPosition = localPosition;
            this.localRotation = localRotation;
        }
    }

    /// <summary>
    /// Clamps the sizeMagnitude of vector between min and max values.
    /// </summary>
    /// <param name="vector">Vector.</param>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Max.</param>
    public static Vector3 VectorClamp(Vector3 vector, float min, float max)
    {
        // The maximum is applied first, then the minimum. A zero vector stays zero because its
        // normalized form is zero.
        vector = Vector3.ClampMagnitude(vector, max);
        if (vector.magnitude < min)
        {
            vector = vector.normalized * min;
        }
        return vector;
    }

    /// <summary>
    /// Return the minimum magnitude vector.
    /// </summary>
    /// <param name="first">First.</param>
    /// <param name="second">Second.</param>
    public static Vector3 VectorMinMagnitute(Vector3 first, Vector3 second)
    {
        // On a tie, second is returned.
        if (first.magnitude < second.magnitude)
        {
            return first;
        }
        return second;
    }

    /// <summary>
    /// Returns a float value oscilating from min to max values with a giving period.
    /// </summary>
    /// <returns>The timer.</returns>
    /// <param name="time">Time.</param>
    /// <param name="period">Period.</param>
    public static float SinTimer(float time, float period, float min = 0, float max = 1)
    {
        // One full cycle per period. At time 0 the result is the midpoint; with period 2 it
        // reaches max at time 0.5.
        return min + ((Mathf.Sin(time * (1.0f / period) * Mathf.PI * 2f) + 1) / 2) * (max - min);
    }

    public enum VerticalClamp { None, Up, Down, Both }
    
    public enum HorizontalClamp { None, Left, Right, Both }
    
    /// <summary>
    /// Draws the texture clamping the view to clamps specified, this will scratch the texture uvs to not be deformed.
    /// </summary>
    public static void DrawClampedTexture(Rect position, VerticalClamp verticalClamp, HorizontalClamp horizontalClamp, Texture2D texture)
    {
        float x = 0;
        float y = 0;
        float newWidth = 0;
        float newHeight = 0;

        float uvx = 0;
        float uvy = 0;

        switch (verticalClamp)
        {
            case VerticalClamp.None:
                y = position.y;
                newHeight = position.height;
                break;
            
            case VerticalClamp.Down:
                y = position.y;
                newHeight = Screen.height - y;
                uvy = -((newHeight / position.height) - 1);
                break;
            
            case VerticalClamp.Up:
                y = 0;
                newHeight = position.y + position.height;
                break;
            
            case VerticalClamp.Both:
                y = 0;
                newHeight = Screen.height;
                uvy = -(((Screen.height - position.y) / position.height) - 1);
                break;
        }

        switch (horizontalClamp)
        {
            case HorizontalClamp.None:
                x = position.x;
                newWidth = position.width;
                break;
            
            case HorizontalClamp.Left:
                x = 0;
                newWidth = position.x + position.width;
                uvx = -((newWidth / position.width) - 1);
                break;
            
            case HorizontalClamp.Right:
                x = position.x;
                newWidth = Screen.width - x;
                break;
            
            case HorizontalClamp.Both:
                x = 0;
                newWidth = Screen.width;
                uvx = -(position.x / position.width);
                break;
        }
        // The UV rect grows by the same ratio as the drawn rect, so the texture keeps its scale
        // instead of stretching.
        float uvnewWidth = (newWidth / position.width);
        float uvnewHeight = (newHeight / position.height);
        
        GUI.DrawTextureWithTexCoords(new Rect(x, y, newWidth, newHeight), texture, new Rect(uvx, uvy, uvnewWidth, uvnewHeight));
    }

	/// <summary>
	/// Loads the sprite for Resources path. Wrapper.
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name="path">Path.</param>
	public static Sprite LoadSprite(string path){
		UnityEngine.Object[] sp = Resources.LoadAll(path);
		// The path must yield at least two assets, and the one at index 1 must be a Sprite or the
		// cast throws.
		return (Sprite) sp[1];
	}

	/// <summary>
	/// Loads the sprite for Resources path whith the name specified. Wrapper.
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name="path">Path.</param>
	/// <param name="name">Name.</param>
	public static Sprite LoadSprite(string path, string name){
		UnityEngine.Object[] sp = Resources.LoadAll(path);
		// Array.Find returns null when no asset has this name, so the result is then null.
		return (Sprite) Array.Find(sp, x => x.name == name);
	}

    /// <summary>
    /// Instantiates the object with the resource path specified.
    /// The object will be instanciated on the Transform parent if it's not null.
    /// </summary>
    public static Transform Instantiate(string path, Transform parent=null)
    {
        // The path must name a GameObject resource. A missing one leaves null here and the
        // .transform access throws.
        return Instantiate (((GameObject) Resources.Load (path)).transform, parent);
    }

    public static Transform Instantiate(Transform objectToInstantiate, Vector3 position, Transform parent=null)
    {
        Transform instantiated = UnityEngine.Object.Instantiate(objectToInstantiate);
        instantiated.position = position;
        if (parent != null) {
            // Assigning parent keeps the world position, so the instance stays where it was
            // placed.
            instantiated.parent = parent;
        }

        return instantiated;
    }

    public static Transform Instantiate(Transform objectToInstantiate, Transform parent=null)
    {
        if (parent != null) {
            Transform instantiated = UnityEngine.Object.Instantiate(objectToInstantiate);
            // The instance is moved to the parent's position before parenting, so its local
            // position ends up at zero offset.
            instantiated.position = parent.position;
            instantiated.parent = parent;

            return instantiated;
        } else {
            return UnityEngine.Object.Instantiate(objectToInstantiate);
        }
    }

    /// <summary>
    /// Return a hex 32 string with the MD5 algorithm encoding.
    /// </summary>
    public static string Md5Sum(string strToEncrypt, int sub = 0)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        
        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        
        // Convert the hashed bytes to a string. 
        string hashString = string.Empty;
        
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString with base 16 gives lowercase hex without a leading zero, so each
            // byte is padded to two characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        
        // A sub of 0 gives the full 32 characters. A smaller sub keeps only the leading
        // characters, e.g. 8 gives the first 8. A larger one pads zeros on the left.
        if (sub == 0)
            return hashString.PadLeft(32, '0').Substring(0, 32);
        else
            return hashString.PadLeft(sub, '0').Substring(0, sub);
    }

	/// <summary>
	/// Returns a string that is the path (until the parent that has no parent) and the name of the transform.
	/// </summary>
	/// <returns>The path.</returns>
    public static string GetPath (this Transform current)
    {
        if (current.parent == null)
            return "/" + current.name;
        // The path always begins with "/" and names every ancestor, e.g. "/Root/Arm/Hand".
        return current.parent.GetPath () + "/" + current.name;
    }

	public static SystemLanguage GetApplicationSystemLanguage(){
		return Application.systemLanguage;
	}
    #endregion
}
