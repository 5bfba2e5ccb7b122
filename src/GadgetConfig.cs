using UnityEngine;
using uLink;

public class GadgetConfig : uLink.MonoBehaviour
{
    public SpriteRenderer gadGetRenderer;
    public int getID;

    void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
    {
        Room.instance.UpdateLogGadgetSpawned();
        // The spawner's initial data carries the gadget ID as one int, read before the sprite
        // lookup.
        getID = info.networkView.initialData.Read<int>();
        gadGetRenderer.sprite = StaticComponents.instance.others.GetGadgetSprite(getID);
    }

    public void GetGadget(Controller controller)
    {
        // The layer changes locally at once, while the server is only told through PegarGadget.
        gameObject.layer = 15;
        networkView.RPC("PegarGadget", uLink.RPCMode.Server);
        StaticComponents.instance.others.SetGadget(getID, controller);
    }
}
