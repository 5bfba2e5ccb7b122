/*
 * Smooths a networked 2D rigidbody toward state sent by its owner. The owner writes position,
 * horizontal scale and velocity; other peers read them, UpdateState extrapolates by latency, and
 * FixedUpdate pushes the body toward that target with forces, slowing near it. targetDistance and
 * targetDir link the two paths, and a distance of zero stops steering.
 */
using UnityEngine;

public class NetworkSync : uLink.MonoBehaviour {
    public Rigidbody2D rb;
    private float targetDistance;
    private Vector2 targetDir;
    public float maxSpeed = 4.6f;
    public float maxDistance = 10.0f;
    public float arrivalDistance = 1.0f;
    [HideInInspector]
    public float arrivalSpeed;
    public Transform scaleObj;
    private bool isInitialized;
    [HideInInspector]
    public Vector2 velocity;

    // Smoothing
    private bool firstState = true;

    void Awake()
    {
        // Chosen so speed is continuous at arrivalDistance: with 4.6 and 1.0 this is 4.6 per unit,
        // so a target 0.5 away moves at 2.3.
        arrivalSpeed = maxSpeed / arrivalDistance;
        
    }

    void Start()
    {
        // Objects without an assigned view id never get isInitialized set and keep running
        // smoothing.
        if (networkView.viewID == uLink.NetworkViewID.unassigned)
        {
            return;
        }
        isInitialized = true;

        if (networkView.isMine)
        {
            // The owner drives its own body, so FixedUpdate's steering is switched off here.
            enabled = false;
        }
    }

    private float scaleX = 1;
    private Vector4 scalePos = Vector4.zero;

    private float ScaleX
    {
        get { return scaleX; }
        set
        {
            // Only rewrites scaleObj when the value actually changes.
            if (this.ScaleX != value)
            {
                scaleObj.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
                scaleX = value;
            }
        }
    }

    void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
    {
        Vector3 vel = Vector3.zero;

        if (stream.isWriting)
        {
            scaleX = scaleObj.localScale.x;
            // Packs the horizontal scale into z so one Vector3 carries position and facing; reads
            // must follow the same Vector3 then Vector2 order.
            scalePos = new Vector3(rb.position.x, rb.position.y, scaleX);
            vel = new Vector2(rb.velocity.x, rb.velocity.y); 

            stream.Write<Vector3>(scalePos);
            stream.Write<Vector2>(vel);
            
        } else
        {
            scalePos = stream.Read<Vector3>();
            vel = stream.Read<Vector2>();

            ScaleX = scalePos.z;
            // scalePos is passed as a Vector2, dropping the packed scale.
            UpdateState(scalePos, vel, info.timestamp);
        }
    }

    void UpdateState(Vector2 pos, Vector2 vel, double timestamp)
    {
        float latency = (float)(uLink.Network.time - timestamp);

        // Example: pos (1,0), vel (2,0) and 0.1 s latency give a target of (1.2,0).
        Vector2 extrapolated = pos + (vel * latency);

        if (firstState)
        {
            firstState = false;
            targetDistance = 0;
            transform.position = extrapolated;
        }
        else
        {
            Vector2 toTarget = extrapolated - new Vector2(transform.position.x, transform.position.y);
            targetDistance = toTarget.magnitude;

            if (targetDistance > maxDistance)
            {
                // set to position
                targetDistance = 0;
                transform.position = extrapolated;
            }
            else if (targetDistance > 0)
            {
                targetDir = toTarget / targetDistance;
            }
        }
    }
   

    void FixedUpdate()
    {
        if (targetDistance == 0)
        {
            // do nothing
            return;
        }
        float speed = (targetDistance > arrivalDistance) ? maxSpeed : arrivalSpeed * targetDistance;
        velocity = targetDir * speed;

        if (velocity != Vector2.zero)
        {
            // Force that would change a mass-1 body's velocity to the desired one within a single
            // physics step.
            rb.AddForce((velocity - this.rb.velocity) / Time.fixedDeltaTime);
        }
        
        targetDistance -= speed * Time.fixedDeltaTime;
    }
}
