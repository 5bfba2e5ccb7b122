/*
 * Runs the global chat panel: it gates input, sends messages through ChatServer, and shows the
 * latest messages in a fixed array of Text slots. ChatServer's RPC handler delivers incoming
 * messages through UpdateChatGlobal.
 */
using System.Collections.Generic;
using UnityEngine.UI;

using UnityEngine;

public class Chat : MonoBehaviour {


    [Header("Configuração Geral")]
    public Color[] messageColor;

    public InputField chatGlobal;
    public Button botaoChatGlobal;
    /// <summary>
    /// Blocks sending the same text twice in a row; ClearAllChats does not reset it.
    /// </summary>
    string lastMessage;
    public Text[] messageUIListGlobal;
    public List<string> messageListGlobal = new List<string>();

    public void PodeEnviarMensagem()
    {
        // Sending needs at least 3 characters.
        botaoChatGlobal.interactable = chatGlobal.text.Length >=3 ;
    }

    public void EnviarMensagemGlobal()
    {
        if(lastMessage != chatGlobal.text)
        {
            lastMessage = chatGlobal.text;
            ChatServer.instance.ChatMessage(chatGlobal.text, StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID);
        }
    }

    public void UpdateChatGlobal(string message)
    {
        // Keeps at most 11 entries by dropping the oldest before adding, so messageUIListGlobal
        // needs at least 11 slots for the redraw loop.
        if(messageListGlobal.Count == 11)
        {
            messageListGlobal.RemoveAt(0);
        }

        messageListGlobal.Add(message);

        for(int i = 0; i < messageListGlobal.Count; i++)
        {
            messageUIListGlobal[i].text = messageListGlobal[i];
        }
    }

    public void ClearAllChats()
    {
        messageListGlobal.Clear();

        for(int i = 0; i < messageUIListGlobal.Length; i++)
        {
            messageUIListGlobal[i].text = string.Empty;
            // Every slot's color goes back to messageColor[0].
            messageUIListGlobal[i].color = messageColor[0];
        }
    }




}
