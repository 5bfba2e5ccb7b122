using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Responsável por tudo que tenham a ver com mudanças de menu e com as salas
/// </summary>
public class ConfiguracaoMenu : MonoBehaviour {

    [Header("Troca de Menus")]
    public CanvasGroup[] Menus;
    public EasyTween animacaoMenu;
    public int menuID;

    public InputField inputPlayerName;
    public Button[] botaoConectar;
    public Text feedbackConexao;

    [Header("Região de CRIAR SALAS")]
    public InputField inputRoomName;
    public InputField inputPassword;
    public Button botaoCriarSala;
    public Button botaoVoltar;
    
    //Criação de salas
    [SerializeField]
    private bool roomCanFly = true;
    public bool roomGadgets;
    public Toggle toggleGadget;
    public Toggle toggle;
    public int maxPlayers = 2;

    [Header("Seleção de GameMode")]
    public SelectMode gameModes;
    public string gameType;

    [Header("----")]
    //Configuração de mapa
    public Button botaoProximoMapa;
    public Button botaoMapaAnterior;
    public SelectMap mapSelect;
    public int roomMap;

    //Configuração de Players Na sala
    public Button botaoAdicionarPlayer;
    public Button botaoRemoverPlayer;
    public Image[] feedbackPlayers;
    public Sprite[] spriteFeedback;

    [Header("Botões da troca de página")]
    public Button botaoPlus;
    public Button botaoMinus;
    public Button botaoAtualizar;
    public Button botaoVoltarRoomList;

    [Header("Botões de voltar e atualizar")]
    public MenuConfig configRoomList;

    private int currentPage;

    //Conexão com pass 
    [Header("Conexão com Password")]
    public EasyTween tweenPassword;

    public int botaoID;
    public int roomGroupID;
    public List<RoomProps> roomList = new List<RoomProps>();
    public List<BotaoRoom> botaoRoomList = new List<BotaoRoom>();
    public InputField inputPassword2;
    public Button botaoPassword;
    public Button botaoVoltarPassword;
    public Text feedbackPasswordIncorreto;

    //Configuração da tela de erro
    [Header("Configuração da tela de Erro")]
    public EasyTween errorTween;
    public Text textoError;
    public List<ErrorFeedback> errorList = new List<ErrorFeedback>();
    public EasyTween desconnectedTween;
    public GameObject backgroundDesconexao;

    
    /// <summary>
    /// Troca os Menus verificando a conexão
    /// </summary>
    /// <param name="_menuID">Id do menu</param>
    public void TrocarMenuAvancado(int _menuID)
    {
        StaticComponents.instance.soundManager.PlayButtonSound();

        // While connected, a request for the login menu (0) goes to the room menu (2) instead.
        if(_menuID == 0 && StaticComponents.instance.networkClient.isConnected)
        {
            menuID = 2;
        }
        else
        {
            menuID = _menuID;
        }

        // Only menuID is set here; panels are swapped by the parameterless TrocarMenu, which reads
        // menuID.
        animacaoMenu.OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Troca os Menus
    /// </summary>
    /// <param name="_menuID">Id do menu</param>
    public void TrocarMenu(int _menuID)
    {
        StaticComponents.instance.soundManager.PlayButtonSound();
        menuID = _menuID;
        animacaoMenu.OpenCloseObjectAnimation();

    }

    /// <summary>
    /// Refaz a função de troca de menu alterando os status dos menus
    /// </summary>
    public void TrocarMenu()
    {

        // Everything is hidden first so only Menus[menuID] ends up active and receiving input;
        // menuID must be a valid index.
        for(int i = 0; i < Menus.Length; i++)
        {
            Menus[i].blocksRaycasts = false;
            Menus[i].interactable = false;
            Menus[i].gameObject.SetActive(false);
        }

        Menus[menuID].blocksRaycasts = true;
        Menus[menuID].interactable = true;
        Menus[menuID].gameObject.SetActive(true);

        animacaoMenu.OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Delay de 0.25s entre a troca de menus
    /// </summary>
    public void TrocarMenuEasy()
    {
        StartCoroutine(trocarMenu());
    }

    IEnumerator trocarMenu()
    {
        yield return new WaitForSeconds(0.25f);
       TrocarMenu();
    }


    public void MenuCallback()
    {
        // The banner is hidden only on menu 2 and shown on every other menu.
        if (menuID == 0)
        {
            PodeConectar();
        }
        else if (menuID == 2)
        {
            StaticComponents.instance.propaganda.IsShowBanner(false);
        }

        if (menuID != 2)
        {
            StaticComponents.instance.propaganda.IsShowBanner(true);
        }
    }

    /// <summary>
    /// Verifica se o usuario pode conectar ao server
    /// </summary>
    public void PodeConectar()
    {
        // A name needs at least two characters; each valid check also saves it to PlayerPrefs.
        bool nomeValido = inputPlayerName.text.Length>1 ;
        ActiveBotoesServidor(nomeValido);

        if (nomeValido)
        {
            StaticComponents.instance.networkClient.playerProps.playerName = inputPlayerName.text;
            Prefs(inputPlayerName, "playerName","save");
        }

    }
    /// <summary>
    /// Inicia só a conexão
    /// </summary>
    /// <param name="hostID"></param>
    public void Conectar(int hostID)
    {
        StaticComponents.instance.networkClient.ConnectServer(hostID);
        // Connect buttons stay disabled until ConexaoFalhou re-enables them.
        ActiveBotoesServidor(false);
        feedbackConexao.text = "Conectando..";
    }

    /// <summary>
    /// Conexão falhou, tenta de novo
    /// </summary>
    public void ConexaoFalhou()
    {
        feedbackConexao.text = "Conexão falhou, tente novamente";
        ActiveBotoesServidor(true);
    }
    
    /// <summary>
    /// Troca os menus status
    /// </summary>
    public void ConectadoComSucesso()
    {
        print("Conectado com sucesso");
        TrocarMenu(2);
        feedbackConexao.text = string.Empty;
    }

    /// <summary>
    /// Usado pra ativar ou desativar os botões
    /// </summary>
    /// <param name="arg">true or false</param>
    void ActiveBotoesServidor(bool arg)
    {
        for (int i = 0; i < botaoConectar.Length; i++)
        {
            botaoConectar[i].interactable = arg;
        }

    }


    public void RoomGadgets()
    {
        roomGadgets = toggleGadget.isOn;
    }

    /// <summary>
    /// Ativa o Voar or Not
    /// </summary>
    public void PodeVoar()
    {
        roomCanFly = toggle.isOn;
    }

   
    /// <summary>
    /// Verifica se pode criar a sala
    /// </summary>
    public void PodeCriarSala()
    {
        // The back button is re-enabled here after CriarSala disabled it.
        botaoCriarSala.interactable = (inputRoomName.text.Length > 1);
        botaoVoltar.interactable = true;
    }

    /// <summary>
    /// Cria a sala
    /// </summary>
    public void CriarSala()
    {
        // Same checks as BotaoRoom.ConnectRoom: Iniciante, Deuses and Vilão need a matching
        // character and report #03, #04 or #05.
        if (gameType == "Iniciante")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterIniciante())
            {
                Error("#03");
                return;
            }
        }
        else if(gameType == "Deuses")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterGod())
            {
                Error("#04");
                return;
            }
        } else if(gameType == "Vilão")
        {
            if (!StaticComponents.instance.playerAttributes.IsCharacterVilao())
            {
                Error("#05");
                return;
            }
        }

        // The room config is stored locally before the create request is sent.
        StaticComponents.instance.roomConfig.SetRoomConfig(roomMap, gameType, roomCanFly);
        StaticComponents.instance.networkClient.CreateRoom(inputRoomName.text, inputPassword.text, roomMap, maxPlayers, gameType, roomCanFly,roomGadgets);
        
        // Both buttons stay off until PodeCriarSala runs again.
        botaoCriarSala.interactable = false;
        botaoVoltar.interactable = false;
    }

    /// <summary>
    /// Muda o modo de jogo
    /// </summary>
    /// <param name="isNext">True ou False para ser anterior ou depois</param>
    public void SelecionarModoDeJogo(bool isNext)
    {
        gameType = gameModes.ChangeButtons(isNext);
    }

    /// <summary>
    /// Seleciona o Mapa de acordo com o numero de mapas disponiveis
    /// </summary>
    /// <param name="isNext"></param>
    public void SelecionarMapa(bool isNext)
    {
        // roomMap must stay inside mapList; the buttons below are disabled at each end so the next
        // click can't step outside. With 4 maps, roomMap 3 disables next.
        roomMap += isNext ? 1 : -1;
        mapSelect.SetMapConfig(StaticComponents.instance.mapList.mapList[roomMap]);
        //Ativa ou desativa o botão de passar o mapa
        botaoMapaAnterior.interactable = roomMap > 0;
        botaoProximoMapa.interactable = roomMap < StaticComponents.instance.mapList.mapList.Count-1;
    }

    /// <summary>
    /// Adiciona ou remove a quantidade maxima de players
    /// </summary>
    /// <param name="arg">adicionar ou remover</param>
    public void AdicionarOuRemoverPLayer(string arg)
    {
        if(arg == "adicionar")
        {
            maxPlayers++;
        }
        else if(arg == "remover")
        {
            maxPlayers--;
        }

        // Slots with an index below maxPlayers get spriteFeedback[1]; with maxPlayers 3, slots 0
        // to 2 are filled.
        for (int i = 0; i < feedbackPlayers.Length; i++)
        {
            feedbackPlayers[i].sprite = maxPlayers > i ? spriteFeedback[1] : spriteFeedback[0];
        }

        // Adding is allowed while below the slot count, removing only while above 2.
        botaoAdicionarPlayer.interactable = maxPlayers >= 2 && maxPlayers < feedbackPlayers.Length;
        botaoRemoverPlayer.interactable = maxPlayers > 2;
    }

    #region RoomList

    /// <summary>
    /// Interage com os botões de sala
    /// </summary>
    /// <param name="arg">A interacao</param>
    public void InteractiveBotoesDeSalas(bool arg)
    {
        for(int i = 0; i < botaoRoomList.Count; i++)
        {
            botaoRoomList[i].button.interactable = arg;
        }
    }

    /// <summary>
    /// Desativa os botões na hora de carregar
    /// </summary>
    public void DesativarBotoesDeSalas()
    {
        for (int i = 0; i < botaoRoomList.Count; i++)
        {
            botaoRoomList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Solicita a lista de salas ao Servidor
    /// </summary>
    public void GetRoomList()
    {
     
        StaticComponents.instance.networkClient.GetRoomList();
        // Old buttons are hidden and the list controls disabled until SetRoomList receives the
        // reply.
        DesativarBotoesDeSalas();
        configRoomList.AtivarBotoes(false);
    }

  

    /// <summary>
    /// Cria a lista de salas e gera o rest dos botões
    /// </summary>
    /// <param name="_roomList"></param>
    public void SetRoomList(List<RoomProps> _roomList)
    {
        // currentPage is not reset when a new list arrives.
        roomList = _roomList;
        SetRoomList();
        botaoAtualizar.interactable = true;
        botaoVoltarRoomList.interactable = true;
    }

    /// <summary>
    /// Preenche os botões da página atual
    /// </summary>
    public void SetRoomList()
    {
        // For n buttons, page p covers rooms p*n to (p+1)*n-1; with 6 buttons page 2 shows rooms
        // 12 to 17.
        int firstRoom = currentPage * botaoRoomList.Count;
        int nextPageFirstRoom = (currentPage + 1) * botaoRoomList.Count;

        for (int i = 0; i < botaoRoomList.Count; i++)
        {
            // Past the end of roomList the index throws and the button is hidden, so a short last
            // page shows fewer buttons.
            try
            {

                botaoRoomList[i].gameObject.SetActive(true);
                botaoRoomList[i].roomMap = roomList[i+firstRoom].roomMap;
                botaoRoomList[i].SetGameMode(roomList[i+firstRoom].roomGameMode);
                botaoRoomList[i].playerCount.text = roomList[i+firstRoom].roomCurrentPlayers+"/" + roomList[i+firstRoom].roomMaxPlayers;
                botaoRoomList[i].background.sprite = StaticComponents.instance.mapList.mapList[roomList[i+firstRoom].roomMap].background;
                botaoRoomList[i].roomName.text = roomList[i+firstRoom].roomName;
                botaoRoomList[i].password = roomList[i+firstRoom].roomPassword;
                botaoRoomList[i].groupID = roomList[i+firstRoom].groupID;
                botaoRoomList[i].SetRoomCanFly(roomList[i+firstRoom].roomCanFly);
                botaoRoomList[i].SetRoomGadgets(roomList[i + firstRoom].roomGadgets);
                // An empty password means an open room; the lock set here picks the password path
                // in BotaoRoom.ConnectRoom.
                botaoRoomList[i].cadeado.SetActive(roomList[i+firstRoom].roomPassword != string.Empty);
                botaoRoomList[i].button.interactable = true;
                
            }
            catch
            {
                botaoRoomList[i].gameObject.SetActive(false);
            }
        }

        // Next page is offered only when rooms exist beyond this page.
        botaoPlus.interactable = roomList.Count > nextPageFirstRoom;
        configRoomList.AtivarBotoes(true);
    }

    /// <summary>
    /// Troca as paginas da lista de salas
    /// </summary>
    /// <param name="arg">++ ou --</param>
    public void TrocarPagina(string arg)
    {
        
        if(arg == "++")
        {
            currentPage++;
            botaoMinus.interactable = true;
        }
        else if(arg == "--")
        {
            currentPage--;
            // Previous page is disabled once back on page 0.
            if(currentPage == 0)
            {
                botaoMinus.interactable = false;
            }
        }

        SetRoomList();
    }

    /// <summary>
    /// Processo inicial para conectar em uma sala.
    /// </summary>
    /// <param name="groupID"></param>
    /// <param name="_roomMap"></param>
    public void ConnectRoom(int groupID, int _roomMap, bool _roomCanFly)
    {
       
        // All list controls are disabled while joining; SetRoomList re-enables them when a new
        // list arrives.
        InteractiveBotoesDeSalas(false);
        roomMap = _roomMap;
        botaoMinus.interactable = false;
        botaoPlus.interactable = false;
        botaoAtualizar.interactable = false;
        botaoVoltarRoomList.interactable = false;

        StaticComponents.instance.networkClient.ConnectRoom(groupID);
    }

    #endregion

    #region Conectar com password

    /// <summary>
    /// Password
    /// </summary>
    public void PodePassword()
    {
        botaoPassword.interactable = inputPassword2.text.Length > 0;
    }

    /// <summary>
    /// Entra com senha
    /// </summary>
    /// <param name="_roomGroupID">ID do grupo</param>
    /// <param name="_botaoID">Botao INDEX na lista</param>
    /// <param name="_roomMap">ID do mapa</param>
    public void ConectarComPassword(int _roomGroupID, int _botaoID, int _roomMap)
    {
        // Only stores the target room; the join happens in the parameterless overload once a
        // password is entered.
        roomMap = _roomMap;
        botaoID = _botaoID;
        roomGroupID = _roomGroupID;
        tweenPassword.OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Entra na sala com senha
    /// </summary>
    public void ConectarComPassword()
    {
        // botaoID indexes botaoRoomList, so the password compared is the one loaded into that
        // button on the current page.
        if(inputPassword2.text == botaoRoomList[botaoID].password)
        {
            botaoVoltarPassword.interactable = false;
            botaoPassword.interactable =false;
            feedbackPasswordIncorreto.text = string.Empty;
            
            StaticComponents.instance.networkClient.ConnectRoom(roomGroupID);
        }
        else
        {
            feedbackPasswordIncorreto.text = "Password Incorreto, tente novamente.";
        }
    }

    #endregion

    #region Registry

    /// <summary>
    /// Caso ocorra alguma merda, o player vai pra esse metodo. Causas:
    /// -Sala não existe mais na Network
    /// - Outros
    /// </summary>
    /// <param name="errorRef">Referencia de erro ex: #01</param>
    public void Error(string errorRef)
    {
        errorTween.OpenCloseObjectAnimation();

        // First throws when errorRef has no entry, so every code passed here needs one in
        // errorList.
        ErrorFeedback erroFeedback = errorList.First(x => x.errorRef == errorRef);

        // #01 and #02 also refresh the room list.
        if(errorRef == "#01" || errorRef == "#02")
        {
            GetRoomList();
        }


        textoError.text = erroFeedback.ErrorMessage();

    }

    public void Desconectado()
    {
        desconnectedTween.OpenCloseObjectAnimation();
    }

    public void DesconectadoApply()
    {
        desconnectedTween.OpenCloseObjectAnimation();
        backgroundDesconexao.SetActive(false);
    }

    /// <summary>
    /// Volta para o menu inicial
    /// </summary>
    public void DesconectadoCallback()
    {
        TrocarMenu(0);
    }

    #endregion

    private void Start()
    {
        // Loads the saved name and runs PodeConectar so the connect buttons match it.
        Prefs(inputPlayerName, "playerName", "get");
    }

    /// <summary>
    /// "save" stores the field text under the key prefs, "get" loads it back and re-checks the
    /// name; any other arg does nothing.
    /// </summary>
    public void Prefs(InputField txt, string prefs, string arg)
    {
        if (arg == "save")
        {
            PlayerPrefs.SetString(prefs, txt.text);
        }
        else if (arg == "get")
        {
            txt.text = PlayerPrefs.GetString(prefs);
            PodeConectar();
        }
    }


}

/// <summary>
/// The short JSON keys must match the room list payload exactly or fields deserialize as defaults.
/// </summary>
[System.Serializable]
public class RoomProps
{
    [JsonProperty("N")]
    public string roomName;

    [JsonProperty("P")]
    public string roomPassword;

    [JsonProperty("GM")]
    public string roomGameMode;

    [JsonProperty("M")]
    public int roomMap;

    [JsonProperty("ID")]
    public int groupID;

    [JsonProperty("MP")]
    public int roomMaxPlayers;

    [JsonProperty("CP")]
    public int roomCurrentPlayers;

    [JsonProperty("CF")]
    public bool roomCanFly;

    [JsonProperty("G")]
    public bool roomGadgets;

    public RoomProps(string _roomName, string _roomPassword, string _roomGameMode, int _roomMap, int _groupID, int _roomMaxPlayers, int _roomCurrentPlayers, bool _roomCanFly, bool _roomGadgets)
    {
        this.roomName = _roomName;
        this.roomPassword = _roomPassword;
        this.roomGameMode = _roomGameMode;
        this.roomMap = _roomMap;
        this.groupID = _groupID;
        this.roomCurrentPlayers = _roomCurrentPlayers;
        this.roomMaxPlayers = _roomMaxPlayers;
        this.roomCanFly = _roomCanFly;
        this.roomGadgets = _roomGadgets;
    }

    public RoomProps()
    {

    }
}

[System.Serializable]
public class MenuConfig {

    public Text feedbackRoomList;
    public Button[] botoes;

    public void AtivarBotoes(bool isEnable)
    {
        for(int i = 0; i < botoes.Length; i++)
        {
            botoes[i].interactable = isEnable;
        }

        // Feedback is empty when enabled and shows a loading text while disabled.
        if (isEnable)
        {
            feedbackRoomList.text = string.Empty;
        }
        else
        {
            feedbackRoomList.text = "Carregando Salas...";
        }
        
    }

}

[System.Serializable]
public class MenuGroup {

    public List<CanvasGroup> menus;
}

[System.Serializable]
public class SelectMap {

    [Header("Parte de dinamica")]
    public Image trave;
    public Image background;
    public Text name;

    public void SetMapConfig(Map map)
    {
        trave.color = map.mapColor;
        background.sprite = map.background;
        name.text = map.mapName;
    }
}
