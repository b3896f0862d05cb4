/*
 * Moves this object around a closed loop of eight waypoints, pointa to pointh and back to pointa,
 * turning to face each target as it goes. One flag per waypoint marks the current target. Update
 * moves toward the first flagged target, then checks every waypoint for arrival and switches the
 * flag to the next one. The movement field pauses travel without stopping the arrival checks.
 * Awake publishes the component through a static Instance property, so other scripts can reach it
 * without a reference.
 */
using UnityEngine;

public class Movementpoints : MonoBehaviour
{

	/// <summary>
	/// Awake overwrites this field, so if several copies exist the last one to wake is the one
	/// Instance returns.
	/// </summary>
	private static Movementpoints instance;

	public static Movementpoints Instance{

		get
		{
			return instance;
		}
	}
    public float Timer;
    /// <summary>
    /// The eight waypoints are visited in order a to h and then a again. All eight must be
    /// assigned, because every frame reads each position in the arrival checks.
    /// </summary>
    public GameObject pointa;
    public GameObject pointb;
    public GameObject pointc;
    public GameObject pointd;
    public GameObject pointe;
    public GameObject pointf;
    public GameObject pointg;
    public GameObject pointh;
    /// <summary>
    /// These flags mark the current target. The arrival blocks always leave exactly one of them
    /// true. If outside code sets several, the if/else chain in Update follows the earliest one in
    /// order a to h.
    /// </summary>
    public bool pA = true;
    public bool pB;
    public bool pC;
    public bool pD;
    public bool pE;
    public bool pF;
    public bool pG;
    public bool pH;
    public float smooth = 2f;
    /// <summary>
    /// Travel speed in units per second, passed to MoveTowards. At 0 the object still turns toward
    /// its target but never moves.
    /// </summary>
    public float speed;
    public bool gameOverBool;
    public bool hitdone;
    /// <summary>
    /// While true, the object neither moves nor turns, but the arrival checks below still run and
    /// can still advance the target.
    /// </summary>
    public bool movement;
    private Animator anim;

    // Use this for initialization
    private void Awake()
    {

        instance = this;
    }

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        // pA comes first in Update's chain, so this makes pointa the first target even if another
        // flag was ticked in the Inspector.
        pA = true;
    }
    void Update()
	{
        // Slerp with t = deltaTime * 2 closes a fixed share of the remaining angle each frame. At
        // 60 fps t is about 0.033, so roughly 3.3% of the gap is closed per frame, which gives an
        // easing turn rather than a constant-rate turn.
        if (pA == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointa.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            // MoveTowards never overshoots the target. With speed 10 at 60 fps the object advances
            // about 0.167 units per frame and stops exactly on the point.
            transform.position = Vector3.MoveTowards(transform.position, pointa.transform.position, Time.deltaTime * speed);
        }
        else if (pB == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointb.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointb.transform.position, Time.deltaTime * speed);
        }
        else if (pC == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointc.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointc.transform.position, Time.deltaTime * speed);
        }
        else if (pD == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointd.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointd.transform.position, Time.deltaTime * speed);
        }
        else if (pE == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointe.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointe.transform.position, Time.deltaTime * speed);
        }
        else if (pF == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointf.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointf.transform.position, Time.deltaTime * speed);
        }
        else if (pG == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointg.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointg.transform.position, Time.deltaTime * speed);
        }
        else if (pH == true && movement == false)
        {
            Quaternion targetRotation = Quaternion.LookRotation(pointh.transform.position - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
            transform.position = Vector3.MoveTowards(transform.position, pointh.transform.position, Time.deltaTime * speed);
        }

        // Arrival means being within 1 unit on both x and z, a 2 by 2 square that ignores height.
        // For a target at (5, 0, 5), a position of (4.2, 3, 5.9) counts as arrived. The checks run
        // in sequence, so if one position lies inside two adjacent squares, the later block wins
        // in the same frame and a waypoint is skipped.
        if (transform.position.x <= pointa.transform.position.x + 1f && transform.position.x >= pointa.transform.position.x - 1f && transform.position.z <= pointa.transform.position.z + 1f && transform.position.z >= pointa.transform.position.z - 1f)
        {
            pB = true;
            pA = false;
            pC = false;
            pD = false;
            pE = false;
            pF = false;
            pG = false;
            pH = false;
        }
        if (transform.position.x <= pointb.transform.position.x + 1f && transform.position.x >= pointb.transform.position.x - 1f && transform.position.z <= pointb.transform.position.z + 1f && transform.position.z >= pointb.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = true;
            pD = false;
            pE = false;
            pF = false;
            pG = false;
            pH = false;
        }
        if (transform.position.x <= pointc.transform.position.x + 1f && transform.position.x >= pointc.transform.position.x - 1f && transform.position.z <= pointc.transform.position.z + 1f && transform.position.z >= pointc.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = false;
            pD = true;
            pE = false;
            pF = false;
            pG = false;
            pH = false;
        }
        if (transform.position.x <= pointd.transform.position.x + 1f && transform.position.x >= pointd.transform.position.x - 1f && transform.position.z <= pointd.transform.position.z + 1f && transform.position.z >= pointd.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = false;
            pD = false;
            pE = true;
            pF = false;
            pG = false;
            pH = false;
        }
        if (transform.position.x <= pointe.transform.position.x + 1f && transform.position.x >= pointe.transform.position.x - 1f && transform.position.z <= pointe.transform.position.z + 1f && transform.position.z >= pointe.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = false;
            pD = false;
            pE = false;
            pF = true;
            pG = false;
            pH = false;
        }

        if (transform.position.x <= pointf.transform.position.x + 1f && transform.position.x >= pointf.transform.position.x - 1f && transform.position.z <= pointf.transform.position.z + 1f && transform.position.z >= pointf.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = false;
            pD = false;
            pE = false;
            pF = false;
            pG = true;
            pH = false;
        }
        if (transform.position.x <= pointg.transform.position.x + 1f && transform.position.x >= pointg.transform.position.x - 1f && transform.position.z <= pointg.transform.position.z + 1f && transform.position.z >= pointg.transform.position.z - 1f)
        {
            pB = false;
            pA = false;
            pC = false;
            pD = false;
            pE = false;
            pF = false;
            pG = false;
            pH = true;
        }    
        // Reaching pointh sets pointa as the target again, which closes the loop so the route
        // repeats indefinitely.
        if (transform.position.x <= pointh.transform.position.x + 1f && transform.position.x >= pointh.transform.position.x - 1f && transform.position.z <= pointh.transform.position.z + 1f && transform.position.z >= pointh.transform.position.z - 1f)
        {
            pB = false;
            pC = false;
            pD = false;
            pE = false;
            pF = false;
            pG = false;
            pH = false;
            pA = true;
        }
    }
}
