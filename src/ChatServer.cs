/*
 * Relays chat over uLink. ChatMessage sends the game version, player name, text and color index to
 * the server by RPC. The Message RPC formats an incoming message and passes it to the chat panel.
 * instance is set in Start, so calls made before Start see null.
 */
using UnityEngine;
using uLink;

[System.Serializable]
public class Message
{
    public string finalMessage;

    public Message(string _finalMessage)
    {
        finalMessage = _finalMessage;
    }

    public Message()
    {

    }
}

public class ChatServer : uLink.MonoBehaviour {

    public static ChatServer instance;

    public void ChatMessage(string message, int messageColor)
    {
        networkView.RPC("Message", uLink.RPCMode.Server, StaticComponents.instance.configuracaoBase.gameVersion,StaticComponents.instance.networkClient.playerProps.playerName, message, messageColor);
    }


    [RPC]
    void Message(string gameVersion, string _senderName, string _message, int messageColor)
    {
        // Messages from a different gameVersion are dropped without feedback.
        if(StaticComponents.instance.configuracaoBase.gameVersion != gameVersion)
        {
            return;
        }

        // Replacing the whole name wraps it in a rich-text color tag taken from colorProps at
        // messageColor, e.g. "Player1" becomes "<color=hex>Player1</color>", then ": text" is
        // appended.
        string playerName = _senderName.Replace(_senderName, "<color="+StaticComponents.instance.others.colorProps[messageColor].colorHex+">"+_senderName + "</color>");
        
        string finalMessage = playerName + ": " + _message;

        GameComponents.instance.chat.UpdateChatGlobal(finalMessage);

    }

    void Start()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);

    }

   
}
