/*
 * Holds the display and join data for one room entry in the room list;
 * ConfiguracaoMenu.SetRoomList fills it from a RoomProps record. The setters tint the fly and
 * gadget icons and color the mode label and bar. ConnectRoom checks the selected character against
 * the mode shown in roomGameMode.text, then either joins directly or opens the password prompt,
 * depending on whether the padlock object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotaoRoom : MonoBehaviour {

    //Comum utilizado
    public int botaoID;
    public Image background;
    public Text roomName;
    public Text roomGameMode;
    public Text playerCount;
    public string password;
    public GameObject cadeado;
    public int roomMap;
    public int groupID;

    //Atributos da sala
    public bool roomCanFly;
    public bool roomGadgets;
    public Image iconeGadged;
    public Image iconeVoar;

    public Button button;
    public Image trave;

    /// <summary>
    /// Keeps the icon's RGB and sets alpha to 1 when flying is allowed and to 0.5 when not, so the
    /// icon is dimmed rather than hidden.
    /// </summary>
    public void SetRoomCanFly(bool arg)
    {
        iconeVoar.color = new Color(iconeVoar.color.r, iconeVoar.color.g, iconeVoar.color.b, arg ? 1 : 0.5f);
        roomCanFly = arg;
    }

    /// <summary>
    /// Dims the gadget icon in the same way as SetRoomCanFly.
    /// </summary>
    public void SetRoomGadgets(bool arg) {
        iconeGadged.color = new Color(iconeGadged.color.r, iconeGadged.color.g, iconeGadged.color.b, arg ? 1 : 0.5f);
        roomGadgets = arg;
    }


    /// <summary>
    /// Any other mode string leaves the label and bar colors as they were, but the text is still
    /// updated below.
    /// </summary>
    public void SetGameMode(string gameMode)
    {
        if(gameMode == "Iniciante")
        {
            roomGameMode.color = Color.cyan;
            trave.color = Color.cyan;
        }
        else if(gameMode == "Death Match")
        {
            roomGameMode.color = Color.red;
            trave.color = Color.red;
        }
        else if(gameMode == "Team Match")
        {
            roomGameMode.color = Color.yellow;
            trave.color = Color.yellow;
        }
        else if(gameMode == "Deuses")
        {
            roomGameMode.color = Color.magenta;
            trave.color = Color.magenta;
        }
        else if(gameMode == "Vilão")
        {
            roomGameMode.color = Color.green;
            trave.color = Color.green;
        }

        roomGameMode.text = gameMode;
    }

    public void ConnectRoom()
    {

        print("Called");

        // The mode is read back from the label text, so this depends on SetGameMode having run;
        // "Death Match" and "Team Match" have no character check.
        if (roomGameMode.text == "Iniciante")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterIniciante())
            {
                GameComponents.instance.configuracaoMenu.Error("#03");
                return;
            }
        }
        else if(roomGameMode.text == "Deuses")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterGod())
            {
                GameComponents.instance.configuracaoMenu.Error("#04");
                return;
            }
        }
        else if(roomGameMode.text == "Vilão")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterVilao())
            {
                GameComponents.instance.configuracaoMenu.Error("#05");
                return;
            }
        }
        
            // The room config is stored before the join path is chosen, so the direct and password
            // paths share it.
            StaticComponents.instance.roomConfig.SetRoomConfig(roomMap, roomGameMode.text, roomCanFly);

        // SetRoomList activates the padlock only when the room password is not empty, so the
        // padlock selects the join path.
        if (!cadeado.activeSelf)
        {
            GameComponents.instance.configuracaoMenu.ConnectRoom(groupID, roomMap, roomCanFly);
        }
        else
        {
            GameComponents.instance.configuracaoMenu.ConectarComPassword(groupID,botaoID, roomMap);
        }
    }
            
    

}
