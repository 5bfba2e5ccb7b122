// Menu and lobby: connect, rooms, chat, codes, options, language, navigation, sign-in, ads, admin (M1-M12).
using System.Linq;
using AppodealAds.Unity.Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// First throws when no object of that name exists in the current scene, which fails the
        /// test.
        /// </summary>
        static T Object<T>(string name) where T : Component
        {
            return Engine.SceneObjects().First(o => o.name == name).GetComponent<T>();
        }

        [Fact]
        public void NameIsKeptAndConnectReachesTheLobbyWithTheServersCoinRate()
        {
            using Play play = new Play(s => s.coinRate = 3);
            // Conectar is clicked twice without waiting. The output must show it disabled, and the
            // later name "Ana" is the one saved.
            string output = play.Run("wait 1.2\ntype PlayerName A\nclick Conectar\ntype PlayerName Ana\nclick Conectar\nshow\nwait 1\nshow");
            Assert.Contains("button Conectar is not interactable", output);
            Assert.Contains("text FeedbackConexao: Conectando..", output);
            Assert.Contains("text TituloLobby: Lobby", output);
            // The rate of 3 can only come from the server's settings.
            Assert.Equal(3, StaticComponents.instance.configuracaoBase.coinRate);
            Assert.True(StaticComponents.instance.networkClient.isConnected);

            string again = play.Run("wait 1.2\nshow");
            Assert.Contains("field PlayerName: Ana", again);
            Assert.Contains("buttons: Conectar", again);
        }

        [Fact]
        public void FullServerAndOtherVersionRefuseTheConnection()
        {
            // With maxPlayers 0 every connection is refused. In the second run, port 1 on loopback
            // is expected to have no listener, so that run shows the failure message too.
            using (Play full = new Play(s => s.maxPlayers = 0))
            {
                string output = full.Run(Play.Connect("Ana") + "show");
                Assert.Contains("text FeedbackConexao: Conexão falhou, tente novamente", output);
                Assert.Contains("buttons: Conectar", output);
                string unreachable = full.Run(Play.Connect("Ana") + "show", c => c.gamePort = 1);
                Assert.Contains("text FeedbackConexao: Conexão falhou, tente novamente", unreachable);
            }
            using Play old = new Play(s => s.gameVersion = "2.0");
            string refused = old.Run(Play.Connect("Ana") + "show");
            Assert.Contains("text TextoErro: Update you game", refused);
            Assert.DoesNotContain("TituloLobby", refused);
        }

        [Fact]
        public void RoomListShowsTheServersRoomsByPages()
        {
            using Play play = new Play();
            // Five separate connections each own one room: one locked, four open ("Sala 1" to
            // "Sala 4").
            Raw[] owners = Enumerable.Range(0, 5).Select(i => new Raw(play, "Dono" + i)).ToArray();
            owners[0].Room("Fechada", "1234", "Team Match", 1, 4, false, true);
            for (int i = 1; i < 5; i++) owners[i].Room("Sala " + i);
            // The hook checks the first page while it is on screen. After PaginaMais, five rooms
            // leave one row on the second page, so only Sala0 is active and PaginaMais is
            // disabled.
            string output = play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1\nclick Atualizar\nshow\nwait 0.5\nshow\n# first page\nclick PaginaMais\nshow", null, _ =>
            {
                BotaoRoom locked = Object<BotaoRoom>("Sala0");
                Assert.True(locked.cadeado.activeSelf);
                Assert.Equal(Color.yellow, locked.trave.color);
                // The fly icon is at half alpha because the room was created without flying. The
                // gadget icon is opaque because gadgets are on.
                Assert.Equal(0.5f, locked.iconeVoar.color.a);
                Assert.Equal(1f, locked.iconeGadged.color.a);
                Assert.Equal("Deserto Fundo", locked.background.sprite.name);
            });
            Assert.Contains("text FeedbackSalas: Carregando Salas...", output);
            Assert.Contains("text Sala0 Nome: Fechada", output);
            Assert.Contains("text Sala0 Modo: Team Match", output);
            Assert.Contains("text Sala0 Jogadores: 1/4", output);
            Assert.Contains("text Sala0 Nome: Sala 4", output);
            BotaoRoom shown = Object<BotaoRoom>("Sala0");
            Assert.Equal("Sala 4", shown.roomName.text);
            Assert.False(shown.cadeado.activeSelf);
            Assert.False(Object<BotaoRoom>("Sala1").gameObject.activeSelf);
            Assert.True(Object<Button>("PaginaMenos").interactable);
            Assert.False(Object<Button>("PaginaMais").interactable);
            foreach (Raw r in owners) r.Dispose();
        }

        [Fact]
        public void ModeRulesRefuseFightersThatDontFit()
        {
            using Play play = new Play();
            // The seeded properties select a fighter that both the beginner mode and the god mode
            // refuse. The third restricted step accepts it.
            play.Seed("{\"PlayerProperties\":\"{\\\"C\\\":1,\\\"A\\\":0,\\\"T\\\":0,\\\"Cr\\\":0,\\\"AT\\\":{}}\"}");
            // Each error popup is closed before the next ProximoModo, so every Criar meets a
            // different mode.
            string create = Play.Connect("Ana") + "click IrCriarSala\nwait 0.6\ntype NomeSala Sala\nclick ProximoModo\nclick ProximoModo\nclick Criar\nwait 0.3\nshow\nclick FecharErro\nwait 0.3\n"
                + "click ProximoModo\nclick Criar\nwait 0.3\nshow\nclick FecharErro\nwait 0.3\nclick ProximoModo\nclick Criar\nwait 1.5\nshow";
            string output = play.Run(create);
            Assert.Contains("text TextoErro: Only beginner fighters can play this mode.", output);
            Assert.Contains("text TextoErro: Only god fighters can play this mode.", output);
            Assert.Contains("scene 3 Playground", output);
        }

        [Fact]
        public void CreatedRoomCarriesItsChoicesIntoTheArena()
        {
            using Play play = new Play();
            using Raw watcher = new Raw(play, "Caio");
            // One ProximoMapa gives map 1, "Deserto", and one AdicionarPlayer gives MP 3. The hook
            // asks for the list only after the room exists.
            string output = play.Run(Play.Connect("Ana") + "click IrCriarSala\nwait 0.6\ntype NomeSala Minha Sala\ntype SenhaSala 12\n"
                + "click ProximoMapa\nclick AdicionarPlayer\ntoggle Voar off\ntoggle Gadgets on\nclick Criar\nwait 1.5\nshow\n# list", null, _ => watcher.Rpc(1, "ServerList"));
            Assert.Contains("scene 3 Playground", output);
            Assert.False(StaticComponents.instance.roomConfig.roomCanFly);
            Assert.Equal("Deserto", ArenaComponents.instance.arenaConfig.map.mapName);
            // The list arrives as a JSON string in the first argument, so it is matched as text,
            // with keys in the order serialized.
            string list = (string)watcher.Rpcs("ServerList").Last()["args"][0];
            Assert.Contains("\"N\":\"Minha Sala\",\"P\":\"12\",\"GM\":\"Death Match\",\"M\":1", list);
            Assert.Contains("\"MP\":3,\"CP\":1,\"CF\":false,\"G\":true", list);
        }

        [Fact]
        public void LockedRoomAsksForItsPassword()
        {
            using Play play = new Play();
            using Raw owner = new Raw(play, "Dono");
            owner.Room("Fechada", "1234", "Death Match", 1, 4, false);
            // The wrong password 999 must leave the player in the dialog; 1234 then enters.
            string output = play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1\nclick Sala0\nwait 0.3\ntype Senha 999\nclick EntrarSenha\nshow\n"
                + "type Senha 1234\nclick EntrarSenha\nwait 1.5\nshow");
            Assert.Contains("text SenhaIncorreta: Password Incorreto, tente novamente.", output);
            Assert.Contains("scene 3 Playground", output);
            Assert.False(StaticComponents.instance.roomConfig.roomCanFly);
            Assert.Equal(1, StaticComponents.instance.roomConfig.roomMap);
        }

        [Fact]
        public void GoneOrFullRoomsShowTheErrorAndReloadTheList()
        {
            using Play play = new Play();
            using Raw owner = new Raw(play, "Dono");
            // "Cheia" allows one player, and its owner already fills it.
            owner.Room("Cheia", "", "Death Match", 0, 1);
            Raw leaving = new Raw(play, "Saiu");
            leaving.Room("Vazia");
            // The hook closes the owner of "Vazia" after the list was loaded, so its row points to
            // a room that is gone.
            string output = play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1\nshow\nclick Sala0\nwait 0.5\nshow\nclick FecharErro\nwait 0.5\n"
                + "# leave\nclick Sala1\nwait 0.5\nshow", null, _ => leaving.Dispose());
            Assert.Contains("text TextoErro: The room is full.", output);
            Assert.Contains("text TextoErro: The room no longer exists.", output);
        }

        [Fact]
        public void RandomRoomJoinsAnyRoomWithSpace()
        {
            using Play play = new Play();
            using Raw owner = new Raw(play, "Dono");
            // Only "Livre" has space, so a random join must land in Team Match on map 1.
            owner.Room("Cheia", "", "Death Match", 0, 1);
            using Raw other = new Raw(play, "Outro");
            other.Room("Livre", "", "Team Match", 1);
            string output = play.Run(Play.Connect("Ana") + "click SalaAleatoria\nwait 1.5\nshow");
            Assert.Contains("scene 3 Playground", output);
            Assert.Equal("Team Match", StaticComponents.instance.roomConfig.gameMode);
            Assert.True(ArenaComponents.instance.arenaConfig.teamHUD.activeSelf);
        }

        [Fact]
        public void GlobalChatSendsOnceAndKeepsElevenLines()
        {
            using Play play = new Play();
            using Raw other = new Raw(play, "Caio");
            // EnviarChat is clicked again with the field already sent, and it must not send twice.
            // The eleven Rpc calls each sleep 100 ms, so the hook holds the frame loop about 1.1
            // s.
            string output = play.Run(Play.Connect("Ana") + "type ChatGlobal oi\nclick EnviarChat\ntype ChatGlobal ola pessoal\nclick EnviarChat\nclick EnviarChat\nwait 0.5\nshow\n"
                + "# send\nwait 1\nshow", null, _ => { for (int i = 0; i < 11; i++) other.Rpc(2, "Message", "1.0", "Caio", "linha " + i, 2); });
            Assert.Contains("button EnviarChat is not interactable", output);
            Assert.Contains("text Chat0: <color=#FFFFFF>Ana</color>: ola pessoal", output);
            Assert.Single(other.Rpcs("Message"), m => (string)m["args"][2] == "ola pessoal");
            Assert.Contains("text Chat0: <color=#3399FF>Caio</color>: linha 0", output);
            // Eleven incoming lines fill rows 0 to 10 and push out Ana's own messages, since the
            // list keeps eleven.
            Assert.Contains("text Chat10: <color=#3399FF>Caio</color>: linha 10", output);
            Assert.Equal(11, GameComponents.instance.chat.messageListGlobal.Count);
        }
    
        [Fact]
        public void CodesPayOnceUnlockFightersAndOpenTheAdminPanel()
        {
            using Play play = new Play();
            // 3000 from the first code plus 1000 from a1000gold gives the 4000 asserted. The
            // repeat, the uppercase repeat and xyz1 add nothing. The last code unlocks the
            // EventoMoedas2 button.
            string output = play.Run(Play.Connect("Ana") + "type Codigo aaaaSTARTFACE\nclick AplicarCodigo\nshow\nclick AplicarCodigo\nshow\n"
                + "type Codigo a1000gold\nclick AplicarCodigo\nwait 0.5\nshow\ntype Codigo c20saph\nclick AplicarCodigo\nwait 0.5\nshow\n"
                + "type Codigo pfighter11\nclick AplicarCodigo\nwait 0.5\ntype Codigo A1000GOLD\nclick AplicarCodigo\nshow\n"
                + "type Codigo xyz1\nclick AplicarCodigo\nshow\ntype Codigo ADMIN_CODE_PLACEHOLDER\nclick AplicarCodigo\nwait 0.5\nshow");
            Assert.Contains("text CodigoFeedback: You got 3000 coins!", output);
            Assert.Contains("text CodigoFeedback: Invalid Code", output);
            Assert.Contains("text CodigoFeedback: Nice! You got + 1000 Diamante Amarelo", output);
            Assert.Contains("text CodigoFeedback: Nice! You got + 20 Diamante Azul", output);
            Assert.Contains("text CodigoFeedback: Code used!", output);
            Assert.Contains("text CodigoFeedback: Code Invalid", output);
            Assert.Contains("money: Diamante Amarelo 4000, Diamante Vermelho 0, Diamante Azul 20", output);
            Assert.Contains("\"PersonagemLiberado11\":1", play.PrefsText);
            Assert.Contains("buttons: IrCriarSala, IrListaSalas, SalaAleatoria, LojaLobby, VoltarLobby, Opcoes, AplicarCodigo, EventoMoedas2", output);
        }

        [Fact]
        public void CodeUsedOnTheServerPaysNothingAndAForeignBundleIsACheat()
        {
            using Play play = new Play();
            play.Run(Play.Connect("Ana") + "type Codigo a1000gold\nclick AplicarCodigo\nwait 0.5", null);
            // Reseeding keeps only the name, so the refusal can come only from the server's record
            // of the code.
            play.Seed("{\"playerName\":\"Ana\"}");
            string again = play.Run(Play.Connect("Ana") + "type Codigo a1000gold\nclick AplicarCodigo\nwait 0.5\nshow");
            Assert.Contains("text CodigoFeedback: Code Invalid", again);
            Assert.Contains("money: Diamante Amarelo 0", again);

            play.Seed("{\"playerName\":\"Ana\",\"@$Q$@\":500}");
            // A foreign bundle identifier with money already saved must quit and leave an empty
            // prefs object.
            string cheat = play.Run(Play.Connect("Ana") + "type Codigo a1000gold\nclick AplicarCodigo\nwait 0.5\nshow", s => s.bundleIdentifier = "com.other.copy");
            Assert.Contains("Application.Quit", cheat);
            Assert.Equal("{}", play.PrefsText);
        }

        [Fact]
        public void OptionsMuteIsKeptAndButtonsPlayTheirSound()
        {
            using Play play = new Play();
            // Muting sets the listener volume to 0. The toggle's click also plays the "Botao"
            // sound.
            play.Run("wait 1.2\nclick Opcoes\nwait 0.5\ntoggle Musica off\nwait 0.2");
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal("Botao", StaticComponents.instance.soundManager.audioSource.lastOneShot.name);
            // A new run must restore the saved off state before the toggle turns sound back on.
            string again = play.Run("wait 1.2\nclick Opcoes\nwait 0.5\nshow\ntoggle Musica on");
            Assert.Contains("toggle Musica: off", again);
            Assert.Equal(1, AudioListener.volume);
            Assert.Contains("\"IsMuteSound\":1", play.PrefsText);
        }

        [Fact]
        public void LanguageRewritesTextsAndErrorsFollowItAfterARestart()
        {
            string prefs;
            using (Play play = new Play())
            {
                // The prefs written here carry the language into a server whose version is
                // refused, so the error text must be Portuguese too.
                string output = play.Run("wait 1.2\nclick Opcoes\nwait 0.5\nclick Portugues\nshow");
                Assert.Contains("text Titulo: Digite seu nome", output);
                prefs = play.PrefsText;
            }
            using Play old = new Play(s => s.gameVersion = "2.0");
            old.Seed(prefs);
            string again = old.Run(Play.Connect("Ana") + "show");
            Assert.Contains("text Titulo: Digite seu nome", again);
            Assert.Contains("text TextoErro: Atualize o seu jogo", again);
        }

        [Fact]
        public void MenusSwitchThroughTheTweenChain()
        {
            using Play play = new Play();
            play.Run(Play.Connect("Ana") + "click IrCriarSala\nwait 0.6\nclick VoltarCriar\nwait 0.6\nclick VoltarLobby\nwait 0.6");
            CanvasGroup[] menus = GameComponents.instance.configuracaoMenu.Menus;
            // After going into room creation and back twice, only the third canvas group is both
            // active and interactable.
            Assert.Equal(new[] { false, false, true, false }, menus.Select(m => m.gameObject.activeSelf && m.interactable).ToArray());
            Assert.False(AndroidAppodealClient.BannerShown);

            string shop = play.Run("wait 1.2\nclick Loja\nwait 1\nshow\nclick VoltarMenu\nwait 1\nshow");
            Assert.Contains("scene 2 Loja", shop);
            // The Menu is searched only after the shop appears, so this proves the return from the
            // shop.
            Assert.Contains("scene 1 Menu", shop.Substring(shop.IndexOf("scene 2 Loja")));
        }

        [Fact]
        public void LostServerShowsTheDisconnectPopupThenTheFirstMenu()
        {
            using Play play = new Play();
            // The server is stopped from inside the frame loop, so the game sees the drop while it
            // is running.
            string output = play.Run(Play.Connect("Ana") + "# stop\nwait 0.5\nshow\nclick OkDesconectado\nwait 1\nshow", null, _ => play.Server.Stop());
            Assert.Contains("text TextoDesconectado: Disconnected from the server", output);
            Assert.Contains("buttons: Conectar", output.Substring(output.LastIndexOf("scene 1 Menu")));
            Assert.False(StaticComponents.instance.networkClient.isConnected);
        }

        [Fact]
        public void SignInAtStartAndTheRankingShowsTheBoard()
        {
            using Play play = new Play();
            string output = play.Run("wait 1.2\nclick Ranking");
            Assert.Contains("local-", output);
            Assert.Contains("Leaderboard", output);
        }

        [Fact]
        public void BannerShowsInMenusAndHidesInTheLobby()
        {
            using Play play = new Play();
            string output = play.Run(Play.Connect("Ana") + "wait 0.5");
            Assert.Contains("Ads: banner shown", output);
            // The search starts at the success message, so the banner must be hidden after
            // connecting, not before.
            Assert.Contains("Ads: banner hidden", output.Substring(output.IndexOf("Conectado com sucesso")));
            Assert.False(AndroidAppodealClient.BannerShown);
        }

        [Fact]
        public void CoinEventReachesEveryPlayerAndServerInfoIsPrinted()
        {
            using Play play = new Play();
            using Raw other = new Raw(play, "Caio");
            // The coin event sets rate 2 for every connected player. F5 and F6 print the server's
            // counts and names.
            string output = play.Run(Play.Connect("Ana") + "type Codigo ADMIN_CODE_PLACEHOLDER\nclick AplicarCodigo\nwait 0.5\nclick EventoMoedas2\nwait 0.5\npress F5\npress F6\nwait 0.5");
            Assert.Equal(2, StaticComponents.instance.configuracaoBase.coinRate);
            Assert.Equal(2, (int)other.Rpcs("CoinEventFeedback").Last()["args"][0]);
            Assert.Contains("Player Count: 2", output);
            Assert.Contains("Room Count: 0", output);
            Assert.Contains("Players: Caio, Ana", output);
        }
    }
}
