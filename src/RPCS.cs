/*
 * Sends transformation and Ki blast requests to the server through uLink; Transformar and
 * Destransformar also apply the change locally at once, while the RPC-marked Get methods apply it
 * when invoked remotely.
 */
using UnityEngine;

public class RPCS : uLink.MonoBehaviour {

	public PlayerComponents playerComponentes;
	public void Transformar()
	{
		networkView.RPC ("Transformar", uLink.RPCMode.Server);
		GetTransformacao();
	}

	public void Destransformar()
	{
		networkView.RPC ("Destransformar", uLink.RPCMode.Server);
		GetDestransformacao();
	}

	[RPC]
	public void GetDestransformacao()
	{
		playerComponentes.DestransformarCharacter ();
	}

	[RPC]
	public void GetTransformacao()
	{
		playerComponentes.UpdateCharacter ();
	}


	public void SoltarKI()
	{
		// Only the server is told; nothing is applied locally here.
		networkView.RPC ("SoltarKI", uLink.RPCMode.Server);
	}

	[RPC]
	public void GetSoltarKI()
	{
		playerComponentes.SoltarKI ();
	}
}
