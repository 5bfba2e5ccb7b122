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
        static T Object<T>(string name) where T : Component
        {
            return Engine.SceneObjects().First(o => o.name == name).GetComponent<T>();
        }

        [Fact]
        public void NameIsKeptAndConnectReachesTheLobbyWithTheServersCoinRate()
        {
            using Play play = new Play(s => s.coinRate = 3);
            string output = play.Run("wait 1.2\ntype PlayerName A\nclick Conectar\ntype PlayerName Ana\nclick Conectar\nshow\nwait 1\nshow");
            Assert.Contains("button Conectar is not interactable", output);
            Assert.Contains("text FeedbackConexao: Conectando..", output);
            Assert.Contains("text TituloLobby: Lobby", output);
            Assert.Equal(3, StaticComponents.instance.configuracaoBase.coinRate);
            Assert.True(StaticComponents.instance.networkClient.isConnected);

            string again = play.Run("wait 1.2\nshow");
            Assert.Contains("field PlayerName: Ana", again);
            Assert.Contains("buttons: Conectar", again);
        }

        [Fact]
        public void FullServerAndOtherVersionRefuseTheConnection()
        {
            using (Play full = new Play(s => s.maxPlayers = 0))
            {
                string output = full.Run(Play.Connect("Ana") + "show");
                Assert.Contains("text FeedbackConexao: Conexão falhou, tente novamente", output);
                Assert.Contains("buttons: Conectar", output);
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
            using Raw other = new Raw(play, "Caio");
            Raw[] owners = Enumerable.Range(0, 5).Select(i => new Raw(play, "Dono" + i)).ToArray();
            owners[0].Room("Fechada", "1234", "Team Match", 1, 4, false, true);
            for (int i = 1; i < 5; i++) owners[i].Room("Sala " + i);
            string output = play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1\nclick Atualizar\nshow\nwait 0.5\nshow\nclick PaginaMais\nshow");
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
        public void RoomIconsShowLockModeFlightAndGadgets()
        {
            using Play play = new Play();
            using Raw owner = new Raw(play, "Dono");
            owner.Room("Fechada", "1234", "Team Match", 1, 4, false, true);
            play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1");
            BotaoRoom room = Object<BotaoRoom>("Sala0");
            Assert.True(room.cadeado.activeSelf);
            Assert.Equal(Color.yellow, room.trave.color);
            Assert.Equal(0.5f, room.iconeVoar.color.a);
            Assert.Equal(1f, room.iconeGadged.color.a);
            Assert.Equal("Deserto Fundo", room.background.sprite.name);
        }

        [Fact]
        public void ModeRulesRefuseFightersThatDontFit()
        {
            using Play play = new Play();
            play.Seed("{\"PlayerProperties\":\"{\\\"C\\\":1,\\\"A\\\":0,\\\"T\\\":0,\\\"Cr\\\":0,\\\"AT\\\":{}}\"}");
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
            string output = play.Run(Play.Connect("Ana") + "click IrCriarSala\nwait 0.6\ntype NomeSala Minha Sala\ntype SenhaSala 12\n"
                + "click ProximoMapa\nclick AdicionarPlayer\ntoggle Voar off\ntoggle Gadgets on\nclick Criar\nwait 1.5\nshow\n# list", null, () => watcher.Rpc(1, "ServerList"));
            Assert.Contains("scene 3 Playground", output);
            Assert.False(StaticComponents.instance.roomConfig.roomCanFly);
            Assert.Equal("Deserto", ArenaComponents.instance.arenaConfig.map.mapName);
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
            owner.Room("Cheia", "", "Death Match", 0, 1);
            Raw leaving = new Raw(play, "Saiu");
            leaving.Room("Vazia");
            string output = play.Run(Play.Connect("Ana") + "click IrListaSalas\nwait 1\nshow\nclick Sala0\nwait 0.5\nshow\nclick FecharErro\nwait 0.5\n"
                + "# leave\nclick Sala1\nwait 0.5\nshow", null, () => leaving.Dispose());
            Assert.Contains("text TextoErro: The room is full.", output);
            Assert.Contains("text TextoErro: The room no longer exists.", output);
        }

        [Fact]
        public void RandomRoomJoinsAnyRoomWithSpace()
        {
            using Play play = new Play();
            using Raw owner = new Raw(play, "Dono");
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
            string output = play.Run(Play.Connect("Ana") + "type ChatGlobal oi\nclick EnviarChat\ntype ChatGlobal ola pessoal\nclick EnviarChat\nclick EnviarChat\nwait 0.5\nshow\n"
                + "# send\nwait 1\nshow", null, () => { for (int i = 0; i < 11; i++) other.Rpc(2, "Message", "1.0", "Caio", "linha " + i, 2); });
            Assert.Contains("button EnviarChat is not interactable", output);
            Assert.Contains("text Chat0: <color=#FFFFFF>Ana</color>: ola pessoal", output);
            Assert.Single(other.Rpcs("Message"), m => (string)m["args"][2] == "ola pessoal");
            Assert.Contains("text Chat0: <color=#3399FF>Caio</color>: linha 0", output);
            Assert.Contains("text Chat10: <color=#3399FF>Caio</color>: linha 10", output);
            Assert.Equal(11, GameComponents.instance.chat.messageListGlobal.Count);
        }
    }
}
