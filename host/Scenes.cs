// The game's four scenes as the project holds them: only the objects and inspector fields the scripts
// use, with buttons, fields, toggles and tween callbacks wired as the editor would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    class Scenes
    {
        readonly Settings settings;
        readonly Assets assets;

        public Scenes(Settings settings, Assets assets)
        {
            this.settings = settings;
            this.assets = assets;
            // The indices are what TrocarCena uses: TrocarCena(1) opens the menu and TrocarCena(2)
            // the shop. Renumbering a scene breaks those calls.
            Engine.RegisterScene(0, "Loading", Loading);
            Engine.RegisterScene(1, "Menu", Menu);
            Engine.RegisterScene(2, "Loja", Loja);
            Engine.RegisterScene(3, "Playground", Arena);
        }

        static List<DownloadInfoFeedback> Feedback(params string[] tituloDescricao)
        {
            var list = new List<DownloadInfoFeedback>();
            // Strings are taken in title/description pairs, and an odd trailing string is dropped.
            // Four strings give two entries, English first and then Portuguese.
            for (int i = 0; i + 1 < tituloDescricao.Length; i += 2)
                list.Add(new DownloadInfoFeedback { titulo = tituloDescricao[i], descricao = tituloDescricao[i + 1] });
            return list;
        }

        static Traducao Translation(string reference, Text text, params string[] languages)
        {
            // Each translation drives exactly one Text; the language strings must stay in the same
            // order as the indices passed to Traduzir.
            return new Traducao { traducaoRef = reference, traducaoText = new List<Text> { text }, traducoes = languages.ToList() };
        }

        // ================================================================== 0: loading, version check
        void Loading()
        {
            Transform canvas = Obj("Canvas").transform;
            DownloadInfos info = canvas.gameObject.AddComponent<DownloadInfos>();
            info.downloadInfo = Label("DownloadInfo", canvas);
            info.texts = new[] { "Loading.", "Loading..", "Loading..." };
            info.currentVersion = settings.currentVersion;
            // The backup starts equal to the current version.
            info.versionBackup = settings.currentVersion;
            info.URL = settings.VersionURL;
            info.gameURL = settings.gameBundle;
            info.downloadInfoFeedback = Feedback("New version available", "Update the game,to keep playing online", "Nova versão disponível", "Atualize o jogo,para continuar jogando online");
            info.redirectFeedback = Feedback("The game has moved", "Get the new version,from the store", "O jogo mudou de endereço", "Baixe a nova versão,na loja");

            GameObject panel = Obj("InfoPanel", canvas);
            info.downloadInfoUI = new DownloadInfoUI { titulo = Label("Titulo", panel.transform), descricao = Label("Descricao", panel.transform) };
            info.animacaoInformacao = Tween("InfoTween", canvas, panel, false);
            info.botaoInformacao = Btn("Info", canvas, info.animacaoInformacao.OpenCloseObjectAnimation);
            // Hidden at start, and both this button and Back toggle the same tween.
            info.botaoInformacao.gameObject.SetActive(false);
            info.botaoVoltar = Btn("Back", panel.transform, info.animacaoInformacao.OpenCloseObjectAnimation);
            info.botaoGooglePlay = Btn("GooglePlay", panel.transform, info.OpenGameURL);

            Reset reset = canvas.gameObject.AddComponent<Reset>();
            reset.downloadInfo = info;
            reset.characterList = assets.characters;
            // Reset holds its codes as ObscuredString, so each plain code string is converted.
            reset.possibleCodes = assets.possibleCodes.Select(c => (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)c).ToList();
            reset.cheatFeedback = Feedback("Cheat detected", "Your progress was reset,the money you had left was kept", "Trapaça detectada", "Seu progresso foi reiniciado,o dinheiro que sobrou foi mantido");
        }

        // ================================================================== 1: menu and lobby
        void Menu()
        {
            Transform canvas = Obj("Canvas").transform;
            GameComponents game = canvas.gameObject.AddComponent<GameComponents>();
            canvas.gameObject.AddComponent<AwakeClass>();
            ConfiguracaoMenu menu = canvas.gameObject.AddComponent<ConfiguracaoMenu>();
            game.configuracaoMenu = menu;
            game.utils = assets.others;
            game.administrativo = canvas.gameObject.AddComponent<Administrativo>();
            TrocarMenu trocarCena = canvas.gameObject.AddComponent<TrocarMenu>();
            // A local function, so StaticComponents.instance is read only when a button is
            // clicked, not while the scene is being built.
            StaticComponents Static() => StaticComponents.instance;

            GameObject menus = Obj("Menus", canvas);
            menu.animacaoMenu = Tween("MenuTween", canvas, menus, true, menu.MenuCallback, menu.TrocarMenuEasy);
            CanvasGroup inicio = Group("Inicio", menus.transform, true);
            CanvasGroup criar = Group("CriarSala", menus.transform, false);
            CanvasGroup lobby = Group("Lobby", menus.transform, false);
            CanvasGroup lista = Group("ListaSalas", menus.transform, false);
            // The array order is the index TrocarMenu takes: 0 name/connect, 1 create room, 2
            // lobby, 3 room list. Every TrocarMenu(n) below depends on it.
            menu.Menus = new[] { inicio, criar, lobby, lista };

            // menu 0: name and connect
            menu.inputPlayerName = Field("PlayerName", inicio.transform, menu.PodeConectar);
            menu.botaoConectar = new[] { Btn("Conectar", inicio.transform, () => menu.Conectar(0), false) };
            menu.feedbackConexao = Label("FeedbackConexao", inicio.transform);
            Btn("Loja", inicio.transform, () => trocarCena.TrocarCena(2));
            Btn("Ranking", inicio.transform, () => Static().googlePlayManager.OpenRanking());
            Text tituloInicio = Label("Titulo", inicio.transform);

            // menu 1: create a room
            menu.inputRoomName = Field("NomeSala", criar.transform, menu.PodeCriarSala);
            menu.inputPassword = Field("SenhaSala", criar.transform);
            menu.botaoCriarSala = Btn("Criar", criar.transform, menu.CriarSala, false);
            menu.botaoVoltar = Btn("VoltarCriar", criar.transform, () => menu.TrocarMenu(2));
            menu.toggle = Check("Voar", criar.transform, true, menu.PodeVoar);
            menu.toggleGadget = Check("Gadgets", criar.transform, false, menu.RoomGadgets);
            SelectMode modes = menu.gameModes;
            modes.selectName = "Modo";
            modes.selectButtonPrevious = Btn("ModoAnterior", criar.transform, () => menu.SelecionarModoDeJogo(false), false);
            modes.selectButtonNext = Btn("ProximoModo", criar.transform, () => menu.SelecionarModoDeJogo(true));
            modes.trave = Picture("ModoTrave", criar.transform);
            modes.background = Picture("ModoFundo", criar.transform);
            modes.modeName = Label("ModoNome", criar.transform, "Death Match");
            string[] modeNames = { "Death Match", "Team Match", "Iniciante", "Deuses", "Vilão" };
            Color[] modeColors = { Color.red, Color.yellow, Color.cyan, Color.magenta, Color.green };
            // modeNames and modeColors are parallel arrays indexed together. A colour array
            // shorter than the names throws; a longer one is ignored.
            for (int i = 0; i < modeNames.Length; i++)
                modes.selectProperties.Add(new SelectProperties { selectName = modeNames[i], selectColor = modeColors[i], selectBackground = new Sprite(modeNames[i]) });
            // These fields are named by string, so renaming them on SelectMode is not caught at
            // compile time.
            Set(modes, "pintar", true);
            Set(modes, "renomear", true);
            Set(modes, "trocarFundo", true);
            // Starts on the first mode, matching the label text set above.
            menu.gameType = "Death Match";
            menu.botaoMapaAnterior = Btn("MapaAnterior", criar.transform, () => menu.SelecionarMapa(false), false);
            menu.botaoProximoMapa = Btn("ProximoMapa", criar.transform, () => menu.SelecionarMapa(true));
            // The label starts with the first map's name, so assets.maps.mapList must hold at
            // least one map or this throws.
            menu.mapSelect = new SelectMap { trave = Picture("MapaTrave", criar.transform), background = Picture("MapaFundo", criar.transform), name = Label("MapaNome", criar.transform, assets.maps.mapList[0].mapName) };
            menu.botaoAdicionarPlayer = Btn("AdicionarPlayer", criar.transform, () => menu.AdicionarOuRemoverPLayer("adicionar"));
            menu.botaoRemoverPlayer = Btn("RemoverPlayer", criar.transform, () => menu.AdicionarOuRemoverPLayer("remover"), false);
            menu.spriteFeedback = new[] { new Sprite("Vazio"), new Sprite("Jogador") };
            menu.feedbackPlayers = Enumerable.Range(0, 8).Select(i => Picture("Jogador" + i, criar.transform)).ToArray();
            // The first two of the eight slots get spriteFeedback[1] ("Jogador") and slots 2–7 get
            // [0] ("Vazio"), so spriteFeedback's order matters.
            for (int i = 0; i < menu.feedbackPlayers.Length; i++) menu.feedbackPlayers[i].sprite = menu.spriteFeedback[i < 2 ? 1 : 0];

            // menu 2: lobby, chat, codes
            Btn("IrCriarSala", lobby.transform, () => menu.TrocarMenu(1));
            // Switches to the room list before asking for rooms.
            Btn("IrListaSalas", lobby.transform, () => { menu.TrocarMenu(3); menu.GetRoomList(); });
            Btn("SalaAleatoria", lobby.transform, () => Static().networkClient.ConnectRandomRoom());
            Btn("LojaLobby", lobby.transform, () => trocarCena.TrocarCena(2));
            Btn("VoltarLobby", lobby.transform, () => menu.TrocarMenuAvancado(0));
            // Options is looked up when clicked, not bound here. The component is only added
            // further down, so a method group taken now would have nothing to point at.
            Btn("Opcoes", canvas, () => canvas.GetComponent<Options>().OpenCloseOptions());
            Text tituloLobby = Label("TituloLobby", lobby.transform);

            Chat chat = canvas.gameObject.AddComponent<Chat>();
            game.chat = chat;
            chat.messageColor = new[] { Color.white };
            chat.chatGlobal = Field("ChatGlobal", lobby.transform, chat.PodeEnviarMensagem);
            chat.botaoChatGlobal = Btn("EnviarChat", lobby.transform, chat.EnviarMensagemGlobal, false);
            chat.messageUIListGlobal = Enumerable.Range(0, 11).Select(i => Label("Chat" + i, lobby.transform)).ToArray();
            GameObject chatServer = Obj("ChatServer");
            // The uLinkNetworkView is added first, so the view, with its scene ID, is already on
            // the object when ChatServer is added.
            chatServer.AddComponent<uLinkNetworkView>().sceneViewID = settings.chatViewID;
            chatServer.AddComponent<ChatServer>();

            Codes codes = canvas.gameObject.AddComponent<Codes>();
            PHP php = canvas.gameObject.AddComponent<PHP>();
            game.codes = codes;
            game.php = php;
            php.codeAcess = codes;
            php.codeURL = settings.WebURL("JogoDBZ/redeemCode.php?");
            php.codePersonagemURL = settings.WebURL("JogoDBZ/redeemPersonagem.php?");
            codes.php = php;
            codes.code = Field("Codigo", lobby.transform, codes.PodeAplicarCodigo);
            codes.codeText = Label("CodigoFeedback", lobby.transform);
            // Set by field name, like the SelectMode flags; a rename only shows up when the scene
            // is built.
            Set(codes, "applyCodeButton", Btn("AplicarCodigo", lobby.transform, codes.ApplyCodeFacebook, false));
            GameObject admin = Obj("PainelAdmin", canvas);
            codes.admTween = Tween("AdminTween", canvas, admin, false);
            Btn("EventoMoedas2", admin.transform, () => Static().networkClient.SetCoinEvent(2));
            Btn("EventoMoedas1", admin.transform, () => Static().networkClient.SetCoinEvent(1));
            Btn("FecharAdmin", admin.transform, codes.admTween.OpenCloseObjectAnimation);

            // menu 3: room list
            menu.configRoomList = new MenuConfig { feedbackRoomList = Label("FeedbackSalas", lista.transform) };
            for (int i = 0; i < 4; i++)
            {
                GameObject sala = Obj("Sala" + i, lista.transform, false);
                BotaoRoom room = sala.AddComponent<BotaoRoom>();
                // botaoID is the slot's position 0–3 in botaoRoomList; the two are added in the
                // same order.
                room.botaoID = i;
                room.button = sala.AddComponent<Button>();
                room.button.onClick.AddPersistentListener(room.ConnectRoom);
                room.background = Picture("Sala" + i + " Fundo", sala.transform);
                room.roomName = Label("Sala" + i + " Nome", sala.transform);
                room.roomGameMode = Label("Sala" + i + " Modo", sala.transform);
                room.playerCount = Label("Sala" + i + " Jogadores", sala.transform);
                room.cadeado = Obj("Sala" + i + " Cadeado", sala.transform, false);
                room.iconeGadged = Picture("Sala" + i + " Gadgets", sala.transform);
                room.iconeVoar = Picture("Sala" + i + " Voar", sala.transform);
                room.trave = Picture("Sala" + i + " Trave", sala.transform);
                menu.botaoRoomList.Add(room);
            }
            menu.botaoPlus = Btn("PaginaMais", lista.transform, () => menu.TrocarPagina("++"), false);
            menu.botaoMinus = Btn("PaginaMenos", lista.transform, () => menu.TrocarPagina("--"), false);
            menu.botaoAtualizar = Btn("Atualizar", lista.transform, menu.GetRoomList);
            menu.botaoVoltarRoomList = Btn("VoltarLista", lista.transform, () => menu.TrocarMenu(2));
            // Only refresh and back go in this list; the paging buttons are kept in their own
            // fields.
            menu.configRoomList.botoes = new[] { menu.botaoAtualizar, menu.botaoVoltarRoomList };

            // popups: password, error, disconnected, options
            GameObject senha = Obj("PainelSenha", canvas);
            menu.tweenPassword = Tween("SenhaTween", canvas, senha, false);
            menu.inputPassword2 = Field("Senha", senha.transform, menu.PodePassword);
            menu.botaoPassword = Btn("EntrarSenha", senha.transform, menu.ConectarComPassword, false);
            menu.botaoVoltarPassword = Btn("VoltarSenha", senha.transform, menu.tweenPassword.OpenCloseObjectAnimation);
            menu.feedbackPasswordIncorreto = Label("SenhaIncorreta", senha.transform);

            GameObject erro = Obj("PainelErro", canvas);
            menu.errorTween = Tween("ErroTween", canvas, erro, false);
            menu.textoError = Label("TextoErro", erro.transform);
            Btn("FecharErro", erro.transform, menu.errorTween.OpenCloseObjectAnimation);
            menu.errorList = new List<ErrorFeedback>
            {
                Error("#01", "The room no longer exists.", "A sala não existe mais."),
                Error("#02", "The room is full.", "A sala está cheia."),
                Error("#03", "Only beginner fighters can play this mode.", "Somente personagens iniciantes podem jogar este modo."),
                Error("#04", "Only god fighters can play this mode.", "Somente deuses podem jogar este modo."),
                Error("#05", "Only villains can play this mode.", "Somente vilões podem jogar este modo."),
                Error("Update you game", "Update you game", "Atualize o seu jogo")
            };

            GameObject desconectado = Obj("PainelDesconectado", canvas);
            menu.desconnectedTween = Tween("DesconectadoTween", canvas, desconectado, false, null, menu.DesconectadoCallback);
            Label("TextoDesconectado", desconectado.transform, "Disconnected from the server");
            menu.backgroundDesconexao = Obj("FundoDesconexao", desconectado.transform);
            Btn("OkDesconectado", desconectado.transform, menu.DesconectadoApply);

            Options options = canvas.gameObject.AddComponent<Options>();
            GameObject opcoes = Obj("PainelOpcoes", canvas);
            options.tweenOptions = Tween("OpcoesTween", canvas, opcoes, false);
            options.musicToggle = Check("Musica", opcoes.transform, false, options.IsMuteSound);
            IdiomaConfig idioma = canvas.gameObject.AddComponent<IdiomaConfig>();
            Btn("English", opcoes.transform, () => idioma.Traduzir(0));
            Btn("Portugues", opcoes.transform, () => idioma.Traduzir(1));
            Btn("FecharOpcoes", opcoes.transform, options.OpenCloseOptions);
            // Each Traducao lists English then Portuguese, matching Traduzir(0) for the English
            // button and Traduzir(1) for the Portuguese one.
            idioma.traducao = new List<Traducao>
            {
                Translation("Titulo", tituloInicio, "Enter your name", "Digite seu nome"),
                Translation("Lobby", tituloLobby, "Lobby", "Saguão")
            };
        }

        static ErrorFeedback Error(string reference, params string[] languages)
        {
            // The reference doubles as the display name; the language strings follow, English
            // before Portuguese.
            return new ErrorFeedback { errorRef = reference, errorName = reference, errorFeedbackIdioma = languages };
        }

        // ================================================================== 2: shop
        void Loja()
        {
            Transform canvas = Obj("Canvas").transform;
            LojaComponents components = canvas.gameObject.AddComponent<LojaComponents>();
            components.upgrade = canvas.gameObject.AddComponent<Upgrade>();
            LojaHUD hud = canvas.gameObject.AddComponent<LojaHUD>();
            // The order is yellow, red, blue, the same order as the reward list below.
            hud.diamanteText = new[] { Label("DiamanteAmarelo", canvas), Label("DiamanteVermelho", canvas), Label("DiamanteAzul", canvas) };
            components.lojaHUD = hud;
            TrocarMenu trocarCena = canvas.gameObject.AddComponent<TrocarMenu>();
            Btn("VoltarMenu", canvas, () => trocarCena.TrocarCena(1));

            // the reward offer shown when money is short
            PropagandaConfig propaganda = canvas.gameObject.AddComponent<PropagandaConfig>();
            components.propagandaConfig = propaganda;
            GameObject oferta = Obj("PainelPropaganda", canvas);
            propaganda.tweenPropaganda = Tween("PropagandaTween", canvas, oferta, false);
            propaganda.titulo = Label("TituloPropaganda", oferta.transform, "Free diamonds");
            propaganda.titulo.gameObject.AddComponent<Outline>();
            propaganda.assistirPropagandaText = Label("TextoPropaganda", oferta.transform);
            propaganda.botaoAssistirPropaganda = Btn("AssistirPropaganda", oferta.transform, null);
            propaganda.botaoAssistirPropagandaSprite = Picture("AssistirPropaganda Imagem", oferta.transform);
            Btn("FecharPropaganda", oferta.transform, propaganda.tweenPropaganda.OpenCloseObjectAnimation);
            // Shown when no video is available; it grants nothing, so its value is 0.
            propaganda.propagandaError = Reward("Erro", 0, "No video right now, try again later", "Nenhum vídeo agora, tente mais tarde");
            propaganda.propagandaRewardList = new List<PropagandaReward>
            {
                Reward("Diamante Amarelo", 100, "Watch a video and get xxx nnn", "Assista a um vídeo e ganhe xxx nnn"),
                Reward("Diamante Vermelho", 5, "Watch a video and get xxx nnn", "Assista a um vídeo e ganhe xxx nnn"),
                Reward("Diamante Azul", 10, "Watch a video and get xxx nnn", "Assista a um vídeo e ganhe xxx nnn")
            };

            // Loja: upgrades, transformation and colours
            Loja loja = canvas.gameObject.AddComponent<Loja>();
            components.loja = loja;
            GameObject lojaPanel = Obj("Personagens", canvas);
            InformacoesUpgrade informacoes = canvas.gameObject.AddComponent<InformacoesUpgrade>();
            informacoes.characterFace = Picture("LojaFace", lojaPanel.transform);
            informacoes.characterName = Label("LojaNome", lojaPanel.transform);
            informacoes.characterPrice = Label("LojaPrecoProxima", lojaPanel.transform);
            informacoes.upgradePower = Label("LojaPoder", lojaPanel.transform);
            informacoes.upgradeDefense = Label("LojaDefesa", lojaPanel.transform);
            informacoes.upgradeKi = Label("LojaKi", lojaPanel.transform);
            components.informacoesUpgrade = informacoes;
            loja.informacoesUpgrade = informacoes;
            UpgradeAttributes upgrades = canvas.gameObject.AddComponent<UpgradeAttributes>();
            // Eleven level sprites, "Nivel 0" to "Nivel 10".
            upgrades.upgradeSprites = Enumerable.Range(0, 11).Select(i => new Sprite("Nivel " + i)).ToArray();
            components.upgradeAttributes = upgrades;
            loja.upgradeAttributes = upgrades;
            string[] attributeNames = { "Power", "Defense", "Ki", "Ki Blast" };
            // Parallel to attributeNames: Power and Defense are paid in red diamonds, Ki and Ki
            // Blast in blue.
            string[] currencies = { "Diamante Vermelho", "Diamante Vermelho", "Diamante Azul", "Diamante Azul" };
            // Sized from attributeNames, so the loop fills every slot.
            loja.botoesUpgrade = new Button[attributeNames.Length];
            for (int i = 0; i < attributeNames.Length; i++)
            {
                AttributePlayer attribute = Obj("Atributo " + attributeNames[i], lojaPanel.transform).AddComponent<AttributePlayer>();
                attribute.upgradeAttributes = upgrades;
                attribute.upgradeName = attributeNames[i];
                attribute.dinheiroName = currencies[i];
                attribute.defaultPrice = 10;
                attribute.upgradeBackground = Picture("Nivel " + attributeNames[i], attribute.transform);
                attribute.upgradePrice = Label("Preco " + attributeNames[i], attribute.transform);
                attribute.buttonUpgrade = Btn("Melhorar " + attributeNames[i], attribute.transform, attribute.TryUpgrade, false);
                loja.botoesUpgrade[i] = attribute.buttonUpgrade;
                upgrades.attributePlayerList.Add(attribute);
            }
            loja.botaoProximoPersonagem = Btn("LojaProximo", lojaPanel.transform, () => loja.TrocarPersonagem(true));
            loja.botaoPersonagemAnterior = Btn("LojaAnterior", lojaPanel.transform, () => loja.TrocarPersonagem(false));
            loja.botaoTrocarAlternativa = Btn("LojaAlternativa", lojaPanel.transform, loja.TrocarAlternativa);
            loja.botaoSair = Btn("LojaSair", lojaPanel.transform, () => trocarCena.TrocarCena(1));
            loja.botaoComprarPersonagem = Btn("LojaComprar", lojaPanel.transform, null);
            loja.botaoUpgradePersonagem = Btn("LojaTransformacao", lojaPanel.transform, null);
            Btn("LojaSelecionar", lojaPanel.transform, loja.SaveCurrentCharacter);
            loja.imageUpgradePersonagem = Picture("LojaTransformacao Imagem", lojaPanel.transform);
            loja.spritesBotaoUpgradePersonagem = new[] { new Sprite("Transformar"), new Sprite("Cancelar") };
            loja.modoIniciante = Obj("LojaModoIniciante", lojaPanel.transform, false);
            loja.modoDeuses = Obj("LojaModoDeuses", lojaPanel.transform, false);
            loja.textoDinheiro = Label("LojaPreco", lojaPanel.transform);
            foreach (CharacterTree tree in assets.characters.characterTree)
            {
                LojaSaveAlternative save = new LojaSaveAlternative { name = tree.characterName };
                foreach (CharacterAlternatives alternative in tree.characterAlternatives)
                    save.saveList.Add(new LojaSave { personagemName = alternative.characterName, personagemLiberado = alternative.character[0].isDefault });
                loja.lojaSave.Add(save);
            }
            GameObject cores = Obj("Cores", canvas);
            loja.colorText = Label("LojaCor", cores.transform, "Name");
            loja.colorPrice = Label("LojaCorPreco", cores.transform);
            loja.buttonBuyColor = Btn("LojaComprarCor", cores.transform, loja.ComprarCor);
            Btn("LojaCorProxima", cores.transform, () => loja.TrocarCor(true));
            Btn("LojaCorAnterior", cores.transform, () => loja.TrocarCor(false));

            // Store: the other shop screen, with its own widgets
            Store store = canvas.gameObject.AddComponent<Store>();
            GameObject storePanel = Obj("Store", canvas);
            StoreUI ui = new StoreUI
            {
                colorText = Label("StoreCor", storePanel.transform, "Name"), colorPrice = Label("StoreCorPreco", storePanel.transform),
                modoIniciante = Obj("StoreModoIniciante", storePanel.transform, false), modoDeuses = Obj("StoreModoDeuses", storePanel.transform, false),
                ImageUpgrade = Picture("StoreTransformacao Imagem", storePanel.transform), spritesUpgrade = new[] { new Sprite("Transformar"), new Sprite("Cancelar") },
                buttonNextCharacter = Btn("StoreProximo", storePanel.transform, () => store.ChangeCharacter("next")),
                buttonPreviousCharacter = Btn("StoreAnterior", storePanel.transform, () => store.ChangeCharacter("previous")),
                buttonBuyCharacter = Btn("StoreComprar", storePanel.transform, null),
                buttonUpgradeCharacter = Btn("StoreTransformacao", storePanel.transform, null),
                buttonAlternativeCharacter = Btn("StoreAlternativa", storePanel.transform, () => store.ChangeCharacter("alternative")),
                buttonChangePage = Btn("StorePagina", storePanel.transform, () => store.TrocarSubMenu(1)),
                buttonBack = Btn("StoreVoltar", storePanel.transform, () => trocarCena.TrocarCena(1))
            };
            store.storeUI = ui;
            Btn("StoreSelecionar", storePanel.transform, store.SetCurrentCharacter);
            Btn("StoreCorProxima", storePanel.transform, () => store.TrocarCor(true));
            Btn("StoreCorAnterior", storePanel.transform, () => store.TrocarCor(false));
            Btn("StoreComprarCor", storePanel.transform, store.ComprarCor);
            // Held as object so each reflective Set writes to the same instance. If
            // StoreCharacterUI is a value type, the cast afterwards copies the filled-in value
            // out; setting fields on an unboxed local would only change copies.
            object characterUI = new StoreCharacterUI();
            foreach (var field in new[] { ("characterName", "StoreNome"), ("characterPrice", "StorePreco"), ("characterUpgradePower", "StorePoder"), ("characterUpgradeDefense", "StoreDefesa"), ("characterUpgradeEnergy", "StoreEnergia") })
                Set(characterUI, field.Item1, Label(field.Item2, storePanel.transform));
            Set(characterUI, "characterFace", Picture("StoreFace", storePanel.transform));
            store.storeCharacterUI = (StoreCharacterUI)characterUI;
            StoreUpgradeUI upgradeUI = new StoreUpgradeUI { upgradeList = new List<UpgradeButton>() };
            foreach (string attributeName in attributeNames)
            {
                UpgradeButton upgradeButton = Obj("StoreMelhoria " + attributeName, storePanel.transform).AddComponent<UpgradeButton>();
                upgradeButton.upgradeName = attributeName;
                // Ki upgrades at ratio 0.1; every other attribute at 0.2.
                upgradeButton.upgradeRatio = attributeName == "Ki" ? 0.1f : 0.2f;
                upgradeButton.upgradeCost = Label("StoreMelhoria " + attributeName + " Preco", upgradeButton.transform);
                // The lambda captures `upgradeButton`, which is a fresh variable on each foreach
                // pass. So each button buys its own upgrade, not the last one made.
                upgradeButton.upgradeButton = Btn("StoreMelhorar " + attributeName, upgradeButton.transform, () => store.BuyUpgrade(upgradeButton));
                upgradeUI.upgradeList.Add(upgradeButton);
            }
            store.storeUpgradeUI = upgradeUI;

            // sub-menus: fighters, colours
            var groups = new[] { ("Personagens", lojaPanel), ("Cores", cores) };
            loja.subMenus = new SubMenuGroup[groups.Length];
            for (int i = 0; i < groups.Length; i++)
            {
                // Copy of the loop index for the lambda below. Without it, every tab would capture
                // the one shared `i` and, once the loop ends, call TrocarSubMenu(2) instead of 0
                // and 1.
                int id = i;
                CanvasGroup group = groups[i].Item2.AddComponent<CanvasGroup>();
                SubMenuGroup sub = new SubMenuGroup { name = groups[i].Item1, buttonImage = Picture("Aba " + groups[i].Item1 + " Imagem", canvas), sprites = new[] { new Sprite("Aba"), new Sprite("Aba Selecionada") }, menus = new List<CanvasGroup> { group } };
                sub.button = Btn("Aba " + groups[i].Item1, canvas, () => loja.TrocarSubMenu(id));
                loja.subMenus[i] = sub;
            }
            // Store shares Loja's array, so both screens drive the same two tabs.
            store.subMenus = loja.subMenus;
            // Hidden only after its widgets and CanvasGroup exist, so the fighters tab is the one
            // showing when the shop opens.
            cores.SetActive(false);
        }

        static PropagandaReward Reward(string currency, int value, params string[] messages)
        {
            return new PropagandaReward
            {
                rewardName = currency, rewardValue = value, messages = messages.ToList(), names = new List<string> { currency, currency },
                spriteBotao = new Sprite(currency), color = Color.white, outlineColor = Color.black
            };
        }

        // ================================================================== 3: arena
        void Arena()
        {
            Transform canvas = Obj("Canvas").transform;
            ArenaComponents components = canvas.gameObject.AddComponent<ArenaComponents>();
            // The "MainCamera" tag is what Unity's Camera.main looks for.
            GameObject cameraObject = Obj("Main Camera", null, true, 0, "MainCamera");
            components.playerCamera = cameraObject.AddComponent<PlayerCamera>();
            components.playerCamera.cameraComponent = cameraObject.AddComponent<Camera>();
            // The scene's only AudioListener sits on the player camera.
            cameraObject.AddComponent<AudioListener>();

            ArenaConfig arena = canvas.gameObject.AddComponent<ArenaConfig>();
            components.arenaConfig = arena;
            arena.background = Picture("Fundo", canvas);
            arena.teamHUD = Obj("PlacarTimes", canvas, false);
            arena.teamAText = Label("PlacarTimeA", arena.teamHUD.transform, "0");
            arena.teamBText = Label("PlacarTimeB", arena.teamHUD.transform, "0");

            CanvasGroup telaMorto = Group("TelaRespawn", canvas, true);
            CanvasGroup telaJogo = Group("TelaJogo", canvas, false);
            // Index 0 is the respawn screen, which starts visible; index 1 is the in-game HUD.
            arena.telasIngame = new[] { new MenuGroup { menus = new List<CanvasGroup> { telaMorto } }, new MenuGroup { menus = new List<CanvasGroup> { telaJogo } } };
            arena.PlayButton = Btn("Play", telaMorto.transform, arena.RespawPlayer, false);
            arena.buttonPlayText = Label("PlayTexto", telaMorto.transform, "Loading..");

            GameObject pausa = Obj("PainelPausa", canvas);
            arena.pauseTween = Tween("PausaTween", canvas, pausa, false, null, arena.PauseCallback);
            arena.botaoVoltar = Btn("Continuar", pausa.transform, arena.pauseTween.OpenCloseObjectAnimation);
            arena.botaoAbandonarPartida = Btn("Abandonar", pausa.transform, arena.AbandonarPartida);

            AndroidKeyboard keyboard = canvas.gameObject.AddComponent<AndroidKeyboard>();
            HUD hud = canvas.gameObject.AddComponent<HUD>();
            components.hud = hud;
            hud.characterFace = Picture("Face", telaJogo.transform);
            // The on-screen buttons go through keyboard.Input with the same action names, so touch
            // and keys share one path.
            hud.botaoTransformar = Btn("Transformar", telaJogo.transform, () => keyboard.Input("Transformar"), false);
            hud.botaoDestransformar = Btn("Destransformar", telaJogo.transform, () => keyboard.Input("Destransformar"), false);
            hud.characterHP = Bar("HP", telaJogo.transform, 1, 1);
            hud.characterKI = Bar("KI", telaJogo.transform, 10, 0);
            hud.characterST = Bar("ST", telaJogo.transform, 10, 0);
            // Four kill rewards in rising order: 10, 20, 30, 50.
            hud.killProps = new[]
            {
                new KillProps { killMoney = 10, killMessage = "Defeated!", killSound = 4 },
                new KillProps { killMoney = 20, killMessage = "Double defeat!", killSound = 4 },
                new KillProps { killMoney = 30, killMessage = "Triple defeat!", killSound = 4 },
                new KillProps { killMoney = 50, killMessage = "Unstoppable!", killSound = 4 }
            };
            GameObject derrotou = Obj("Derrotou", canvas);
            hud.derrotouMessage = Label("DerrotouMensagem", derrotou.transform);
            hud.derrotouMoney = Label("DerrotouMoedas", derrotou.transform);
            hud.derrotouTween = Tween("DerrotouTween", canvas, derrotou, false, () => hud.PlayDerrotouTween("FadeOut"));

            ArenaChat chat = canvas.gameObject.AddComponent<ArenaChat>();
            components.arenaChat = chat;
            chat.messageColor = new[] { Color.white };
            chat.chat = Field("ChatArena", canvas);
            Btn("EnviarChatArena", canvas, chat.EnviarMensagem);
            chat.messageUIList = Enumerable.Range(0, 4).Select(i => Label("Log" + i, canvas)).ToArray();
            chat.messageChatUIList = Enumerable.Range(0, 5).Select(i => Label("ChatArena" + i, canvas)).ToArray();

            IdiomaConfig idioma = canvas.gameObject.AddComponent<IdiomaConfig>();
            components.idiomaConfig = idioma;
            idioma.traducao = new List<Traducao> { Translation("Pausa", Label("TituloPausa", pausa.transform), "Paused", "Pausado") };

            GameObject roomObject = Obj("Room");
            // Its own scene view ID, separate from the menu chat's chatViewID.
            roomObject.AddComponent<uLinkNetworkView>().sceneViewID = settings.roomViewID;
            Room room = roomObject.AddComponent<Room>();
            room.yellowHex = "#FFFF4D";
            room.purpleHex = "#A52AFF";
        }
    }
}
