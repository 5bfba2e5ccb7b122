/*
 * Keeps one networked object's position, scale, animation and life in step over uLink. The owner
 * writes state each serialization, and an authoritative-server client also sends Move RPCs. Other
 * peers read that state and extrapolate it by latency in UpdateState. Update then glides the
 * object toward the target, or snaps it there.
 */
using UnityEngine;
using uLink;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;




[RequireComponent(typeof(uLinkNetworkView))]
public class SmoothTransform : uLink.MonoBehaviour
{
	[HideInInspector]
	public Vector3 velocity;
	[HideInInspector]
	public float arrivalSpeed;
	public float maxSpeed = 4.6f;
	public float maxDistance = 10f;
	public float arrivalDistance = 1f;
	public bool moveCharacter = true;
	private Vector3 targetDir;
	private float targetDistance;
	private bool firstState = true;
	private Vector3 curScal;
	private Vector3 targetScal;

	public float rotationDamping = 0.85f;
	private Vector3 currentVelocity = Vector3.zero;


	public float SyncedLife{
		set{if(value != playerComponents.GetLife()){playerComponents.UpdateLife(value);}}
		get{return playerComponents.GetLife();}
	}

	public string SyncedAnimation{
		set{if(playerComponents.GetAnimation()!=value){playerComponents.SetAnimation(value);}}
		get{return playerComponents.GetAnimation();}
	}
	
	
	private double serverLastTimestamp;
	
	
	
	
	private void Awake()
	{
		// For example, 4.6 / 1 gives 4.6, so inside arrivalDistance the speed shrinks in
		// proportion to the distance left.
		arrivalSpeed = maxSpeed / arrivalDistance;
		curScal = scaleObj.localScale;
	}



	private bool isInitialized;
	private Vector3 prevPosition;
	public bool isProxy;

	public PlayerComponents playerComponents;
	public Transform scaleObj;

	private void Start()
	{
		prevPosition = transform.position;
		// Before a view ID is assigned, initialization is skipped and Update calls Start again
		// later.
		if (networkView.viewID == uLink.NetworkViewID.unassigned)
			return;
		
		isInitialized = true;
		if (networkView.isMine)
		{
			// The owner stops running Update, so it never chases a remote target.
			enabled = false;
			
			// With a sendRate of 15, this sends every 0.033 seconds, which is twice per send
			// interval.
			if (uLink.Network.isAuthoritativeServer && uLink.Network.isClient)
				InvokeRepeating("SendToServer", 0f, 0.5f / uLink.Network.sendRate);
		}
	}
	
	/// <summary>
	/// The read order must match the write order field for field, or every value after a mismatch
	/// is misread.
	/// </summary>
	private void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.Write(transform.position);
			stream.Write(currentVelocity);
			stream.Write(scaleObj.localScale);
			stream.Write(SyncedAnimation);
			stream.Write(SyncedLife);
			
		}
		else
		{
			var pos = stream.Read<Vector3>();

			var vel = stream.Read<Vector3>();
			var scale = stream.Read<Vector3>();
			SyncedAnimation = stream.Read<string>();
			SyncedLife = stream.Read<float>();
			UpdateState(pos, vel, scale, info.timestamp);
		}
		}
	
	
	private void UpdateState(Vector3 pos, Vector3 vel, Vector3 scal, double timestamp)
	{
		// t is the age of the state. The position is projected forward by vel times t.
		float t = (float)(uLink.Network.time - timestamp);
		var dstpos = pos + (vel * t);
		
		if (firstState)
		{
			// First state is always jump, as we're just in the middle of nowhere.
			firstState = false;
			targetDistance = 0;
			targetScal = scal;
			transform.position = dstpos;
			return;
		}
		targetScal = scal;
		var diff = dstpos - transform.position;
		targetDistance = diff.magnitude;
		// Beyond maxDistance (10 by default), the object teleports instead of gliding.
		if (targetDistance > maxDistance)
		{
			targetDistance = 0; // Too far, jump to it.
			transform.position = dstpos;
		}
		else if (targetDistance > 0)
		{
			targetDir = diff / targetDistance;
		}
	}
	
	[UnityEngine.RPC]
	private void Move(Vector3 pos, Vector3 vel, Vector3 scal, uLink.NetworkMessageInfo info)
	{
		// Drops RPCs from anyone but the owner, and any that are older than or equal to the last
		// one accepted.
		if (info.sender != networkView.owner || info.timestamp <= serverLastTimestamp)
			return;
		serverLastTimestamp = info.timestamp;
		UpdateState(pos, vel, scal, info.timestamp);
	}
	private void SendToServer()
	{
		networkView.UnreliableRPC("Move", uLink.NetworkPlayer.server, transform.position, currentVelocity, scaleObj.localScale);
	}
	
	private void Update()
	{
		if(!isInitialized && networkView.viewID != uLink.NetworkViewID.unassigned){Start();return;}
		
		// This is displacement per frame, not per second, and it is what gets sent as velocity.
		currentVelocity = transform.position - prevPosition;
		prevPosition = transform.position;
		
		curScal = targetScal;
		
		scaleObj.localScale = curScal;
		if (targetDistance == 0)
			return;
		
		// At a distance of 3 the speed is 4.6. At 0.5 it is 4.6 × 0.5 = 2.3.
		var speed = (targetDistance > arrivalDistance) ? maxSpeed : arrivalSpeed * targetDistance;
		velocity = speed * targetDir;
		if (moveCharacter)
		{
			transform.Translate(velocity * Time.deltaTime, Space.World);
			targetDistance -= speed * Time.deltaTime;
		}
	}
}
