using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ArenaChat : MonoBehaviour
{
    public InputField chat;
    [Header("Configuração Geral")]
    public Color[] messageColor;
    public Text[] messageUIList;
    public Text[] messageChatUIList;

    [Header("Configuração do LOG")]
    public List<string> messageList = new List<string>();
    public List<string> messageChatList = new List<string>();
    
    /// <summary>
    /// Cria uma mensagem de chat do jogados
    /// </summary>
    public void EnviarMensagem()
    {
        Room.instance.ChatMessage(chat.text);
    }
    /// <summary>
    /// atualiza as mensagens do log
    /// </summary>
    /// <param name="message"></param>
    public void UpdateLog(string message)
    {
        // Keeps at most four log lines, dropping the oldest first, so messageUIList needs at least
        // four Text entries.
        if (messageList.Count == 4)
        {
            messageList.RemoveAt(0);
        }
        messageList.Add(message);

        for (int i = 0; i < messageList.Count; i++)
        {
            messageUIList[i].text = messageList[i];
        }
    }
    public void UpdateChat(string message)
    {
        // Chat keeps at most five lines, oldest dropped first; messageChatUIList must hold five
        // Text entries.
        if (messageChatList.Count == 5)
        {
            messageChatList.RemoveAt(0);
        }
        messageChatList.Add(message);

        for (int i = 0; i < messageChatList.Count; i++)
        {
            messageChatUIList[i].text = messageChatList[i];
        }
    }
}
