/*
 * Builds an endless track along the world Z axis by instantiating piece prefabs as children of
 * this object, with attachPoint as the Z where the next piece starts. Init seeds startPiecesNum
 * pieces, and FixedUpdate adds one more per physics step while the character is within 100 units
 * of attachPoint. AddPiece picks each piece from random rolls and from actualStatus, the kind of
 * the last piece, and inserts transition pieces, fork fillers or end caps to suit. Reset clears
 * that state and the existing children, then seeds again.
 */
using UnityEngine;

public class SequenceManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; a later awakened instance replaces an earlier one.
    /// </summary>
    public static SequenceManager instance;
    /// <summary>
    /// Cached in Awake and used as the parent of every spawned piece.
    /// </summary>
    private Transform transform;

    public Transform[] normalPieces;
    public Transform[] narrowPieces;
    public Transform[] forkPieces;
    public Transform[] jumpPads;

    public Transform normalToNarrow;
    public Transform narrowToNormal;

    public Transform normalCap;
    public Transform narrowCap;
    public Transform forkCap;
    public Transform fillFork;

    /// <summary>
    /// Only ever grows: each placed piece adds its length and each gap adds a random amount.
    /// </summary>
    float attachPoint = 0;
    Status actualStatus;

    /// <summary>
    /// True while a run of jump pads is active; jumpPadNum counts the pads still to place.
    /// </summary>
    bool jumpPadSequence = false;
    int jumpPadNum = 0;

    /// <summary>
    /// Pad gaps fall between 2 and minJump, and ordinary jump gaps between minJump and maxJump.
    /// </summary>
    float minJump = 5;
    float maxJump = 15;

    int startPiecesNum = 3;

    enum Status { Normal, Narrow, Fork };

    // --------------------------------------------------------
    // Public methods
    // --------------------------------------------------------

    void Awake () {
        instance = this;
        transform = this.GetComponent<Transform>();

        Init ();
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset() {
        actualStatus = Status.Normal;
        attachPoint = 0;
        jumpPadSequence = false;
        jumpPadNum = 0;

        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every old child is visited.
        for (int i = 0; i < transform.childCount; i++) {
            Destroy (transform.GetChild (i).gameObject);
        }
        
        Init ();
    }

    // --------------------------------------------------------
    // Private methods
    // --------------------------------------------------------

    void FixedUpdate () {
        // Distance to the point (0, 0, attachPoint); with one piece per step, generation catches
        // up gradually rather than all at once.
        if (Vector3.Distance (CharacterControl.instance.transform.position, Vector3.forward * attachPoint) < 100) {
            AddPiece();
        }
    }

    void Init () {
        for (int i = 0; i < startPiecesNum; i++) {
            AddPiece ();
        }
    }

    /// <summary>
    /// Pieces´ functions
    /// </summary>

    public void AddPiece () {

        // Choose if make a Jump sequence
        if (!jumpPadSequence) {
            // About a 6% chance per call; the integer Range excludes its upper bound, so a run has
            // 2 to 8 pads.
            jumpPadSequence = (Random.Range (0.0f, 1.0f) < 0.06f);
            if (jumpPadSequence) {
                jumpPadNum = Random.Range (2, 9);
            }
        }

        // If in Jump sequence make Jumps
        if (jumpPadNum > 0) {
            float length = Random.Range(2f, minJump);
            attachPoint += length;

            jumpPadNum--;
            CreateJumpPad();
        } else { //...else make normal stuff

            // The integer Range picks 0, 1 or 2 uniformly, mapping to Normal, Narrow and Fork.
            Status newStatus = (Status)Random.Range (0, 3);
            bool jump = (Random.Range (0.0f, 1.0f) < 0.2f);
            Transform t;

            // If last piece was a Jump, make caps at the end of the sequence
            if (jumpPadSequence) {
                // The run just ended, so a gap is forced and the new piece gets a cap facing the
                // pads.
                jumpPadSequence = false;
                jump = true;
            }

            if (jump) {
                float length = Random.Range (minJump, maxJump);
                attachPoint += length;
            }

            switch (newStatus) {
            case Status.Normal:
                
                // A narrow-to-normal transition is only needed when the pieces touch; after a gap
                // the new piece starts fresh.
                if (!jump && actualStatus == Status.Narrow) {
                    CreateNarrowToNormal();
                }

                t = CreateNormal ();
                if (jump) {
                    Utility.Instantiate (normalCap, t);
                } else if (actualStatus == Status.Fork) {
                    Utility.Instantiate (fillFork, t);
                }
                break;
            case Status.Narrow:

                // For example, Fork to Narrow with no gap places normalToNarrow, covers its fork
                // opening with fillFork, then adds a narrow piece.
                if (!jump && actualStatus != Status.Narrow) {
                    t = CreateNormalToNarrow ();
                    if (actualStatus == Status.Fork) {
                        Utility.Instantiate (fillFork, t);
                    }
                }


                t = CreateNarrow ();
                if (jump) {
                    Utility.Instantiate (narrowCap, t);
                }
                break;
            case Status.Fork:

                if (!jump && actualStatus == Status.Narrow) {
                    CreateNarrowToNormal();
                }

                t = CreateFork ();
                if (jump) {
                    Utility.Instantiate (forkCap, t);
                }

                break;
            }
            actualStatus = newStatus;
        }

        
    }

    Transform CreateNormal () {
        CircuitPiece newPiece = Utility.Instantiate (GetRandomElement(normalPieces), transform).GetComponent<CircuitPiece>();
        
        PositionPiece (newPiece);
        
        return newPiece.transform;
    }

    Transform CreateNarrow () {
        CircuitPiece newPiece = Utility.Instantiate (GetRandomElement(narrowPieces), transform).GetComponent<CircuitPiece>();
        
        PositionPiece (newPiece);
        
        return newPiece.transform;
    }

    Transform CreateFork () {
        CircuitPiece newPiece = Utility.Instantiate (GetRandomElement(forkPieces), transform).GetComponent<CircuitPiece>();
        
        PositionPiece (newPiece);
        
        return newPiece.transform;
    }

    Transform CreateJumpPad () {
        CircuitPiece newPiece = Utility.Instantiate (GetRandomElement(jumpPads), transform).GetComponent<CircuitPiece>();
        
        // Pads are shifted sideways by up to 4 units either way.
        PositionPiece (newPiece, Random.Range (-4f, 4f));
        
        return newPiece.transform;
    }

    Transform CreateNormalToNarrow () {
        CircuitPiece newPiece = Utility.Instantiate (normalToNarrow, transform).GetComponent<CircuitPiece>();
        
        PositionPiece (newPiece);
        
        return newPiece.transform;
    }

    Transform CreateNarrowToNormal () {
        CircuitPiece newPiece = Utility.Instantiate (narrowToNormal, transform).GetComponent<CircuitPiece>();
        
        PositionPiece (newPiece);
        
        return newPiece.transform;
    }

    // Position new Piece next to last one
    void PositionPiece (CircuitPiece newPiece, float latOffset = 0) {
        // Places the piece at the current attach point, then advances it; at attachPoint 20 with
        // length 10 the piece sits at Z 20 and the next starts at 30.
        newPiece.transform.position = Vector3.forward * attachPoint + Vector3.right * latOffset;
        attachPoint += newPiece.length;
    }

    Transform GetRandomElement(Transform[] array) {
        // The integer Range excludes array.Length, so every index is valid; an empty array makes
        // this indexing throw.
        return array [Random.Range(0, array.Length)];
    }

}
