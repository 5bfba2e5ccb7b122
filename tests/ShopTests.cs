// Shop scene: browse, buy, transform, upgrade, colours, select, sub-menus (S1-S7), through both Store
// and Loja as the scene joins them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Every script opens the shop the same way, with a wait before and after the Loja click so
        /// later clicks land on a loaded shop.
        /// </summary>
        const string Open = "wait 1.2\nclick Loja\nwait 1\n";

        /// <summary>
        /// First throws when no scene object has the name, so a missing object fails the test
        /// instead of giving null.
        /// </summary>
        static GameObject Find(string name) { return Engine.SceneObjects().First(o => o.name == name); }

        static PlayerProperties Saved(Play play)
        {
            // The PlayerProperties entry is itself a JSON string, so it is parsed a second time
            // below; the cast throws if it were a nested object.
            string json = (string)Newtonsoft.Json.Linq.JObject.Parse(play.PrefsText)["PlayerProperties"];
            return Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerProperties>(json);
        }

        [Fact]
        public void BrowsingShowsFightersStatsBadgesAndCurrencies()
        {
            using Play play = new Play();
            play.Seed("{\"@$Q$@\":1000,\"DiamanteAzul\":7,\"Power00\":3}");
            string output = play.Run(Open + "show\nclick StoreAnterior\nclick StoreProximo\nclick StoreProximo\nshow\nclick StoreProximo\n"
                + "click StoreAlternativa\nshow\nclick StoreAlternativa\nshow\nclick LojaAlternativa\nshow\nclick LojaAlternativa\nshow");
            Assert.Contains("text StorePoder: 10.6", output);
            Assert.Contains("text DiamanteAmarelo: 1000", output);
            Assert.Contains("text DiamanteAzul: 7", output);
            Assert.Contains("button StoreAnterior is not interactable", output);
            // Carriage returns are removed so the trailing newline pins the exact name and "Bils
            // Evento" cannot match.
            Assert.Contains("text StoreNome: Bils\n", output.Replace("\r", ""));
            Assert.Contains("text StorePreco: 5000", output);
            Assert.Contains("button StoreProximo is not interactable", output);
            Assert.Contains("text StoreNome: Bils Evento", output);
            Assert.Contains("text LojaNome: Kaio Treino", output);
            Assert.True(Find("StoreModoDeuses").activeSelf);
            // Two clicks on LojaAlternativa bring the Loja panel back to the base fighter.
            Assert.Equal("Kaio", Find("LojaNome").GetComponent<Text>().text);
            Assert.True(Find("LojaModoIniciante").activeSelf);
        }

        [Fact]
        public void BuyingAFighterPaysUnlocksAndKeepsIt()
        {
            using Play play = new Play();
            play.Seed("{\"@$Q$@\":600}");
            string output = play.Run(Open + "click StoreProximo\nclick StoreComprar\nwait 0.3\nshow\nclick LojaProximo\nclick LojaProximo\nclick LojaAlternativa\nclick LojaComprar");
            Assert.Contains("money: Diamante Amarelo 100", output);
            Assert.Contains("\"PersonagemLiberado10\":1", play.PrefsText);
            Assert.Contains("button LojaComprar is not interactable", output);

            // Prefs carry over between runs, so the bought fighter stays bought; 100 left plus the
            // 100 video reward gives 200.
            string again = play.Run(Open + "click StoreProximo\nclick StoreComprar\nclick LojaProximo\nclick LojaProximo\nclick LojaComprar\nwait 0.3\nshow\nclick AssistirPropaganda\nshow");
            Assert.Contains("button StoreComprar is not interactable", again);
            Assert.Contains("text TextoPropaganda: Watch a video and get 100 Diamante Amarelo", again);
            Assert.Contains("money: Diamante Amarelo 200", again);
        }

        [Fact]
        public void TamperedOrNegativeBalanceWipesThePrefsAndQuits()
        {
            using Play play = new Play();
            play.Seed("{\"@$Q$@\":1000}");
            // The callback changes only the in-memory balance while the saved one stays 1000, and
            // the purchase must then treat the mismatch as cheating.
            string output = play.Run(Open + "click StoreProximo\n# tamper\nclick StoreComprar\nwait 0.2", null,
                _ => StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo").dinheiroValue = 99999);
            Assert.Contains("Cheat detected", output);
            Assert.Equal("{}", play.PrefsText);

            // A negative saved balance must also wipe the prefs and quit.
            play.Seed("{\"@$Q$@\":-5}");
            Assert.Contains("Application.Quit", play.Run(Open + "click LojaProximo\nclick LojaComprar\nwait 0.2"));
            Assert.Equal("{}", play.PrefsText);
        }

        [Fact]
        public void TransformationIsPreviewedThenBoughtOrCancelled()
        {
            using Play play = new Play();
            play.Seed("{\"@$Q$@\":3000}");
            string output = play.Run(Open + "click StoreTransformacao\nshow\nclick StoreProximo\nclick StoreTransformacao\nshow\n"
                + "click StoreTransformacao\nclick StoreComprar\nwait 0.2\nclick StoreVoltar\nwait 0.5\nshow");
            // Piece 0 is the text before the first show, so shows[n] is the output of the n-th
            // show.
            string[] shows = output.Replace("\r", "").Split("> show");
            Assert.Contains("text StoreNome: Kaio Super", shows[1]);
            Assert.Contains("text StorePreco: 800", shows[1]);
            Assert.Contains("button StoreProximo is not interactable", shows[1]);
            Assert.Contains("text StoreNome: Kaio\n", shows[2]);
            // After cancelling the preview, StoreProximo is interactable again.
            Assert.Matches("buttons: .*StoreProximo", shows[2]);
            Assert.Contains("scene 1 Menu", shows[3]);
            // 3000 minus the 800 transformation leaves 2200.
            Assert.Contains("money: Diamante Amarelo 2200", shows[3]);
            Assert.Contains("\"Transformacao00\":1", play.PrefsText);

            string loja = play.Run(Open + "click LojaTransformacao\nshow\nclick LojaComprar\nwait 0.2\nshow");
            Assert.Contains("text LojaNome: Kaio Deus", loja);
            // 2200 minus 200 left means the second transformation cost 2000.
            Assert.Contains("money: Diamante Amarelo 200", loja);
            Assert.Contains("\"Transformacao00\":2", play.PrefsText);
        }

        [Fact]
        public void AttributeUpgradesArePaidKeptAndStopAtTen()
        {
            using Play play = new Play();
            // Ki Blast starts at 9, so one click reaches the cap of ten and the second click finds
            // the button disabled.
            play.Seed("{\"DiamanteVermelho\":30,\"DiamanteAzul\":100,\"Ki Blast00\":9}");
            string output = play.Run(Open + "click StoreMelhorar Power\nshow\nclick Melhorar Defense\nshow\nclick Melhorar Ki Blast\nclick Melhorar Ki Blast\nclick LojaSelecionar\nshow");
            Assert.Contains("text StoreMelhoria Power Preco: 20", output);
            Assert.Contains("money: Diamante Amarelo 0, Diamante Vermelho 20", output);
            Assert.Contains("money: Diamante Amarelo 0, Diamante Vermelho 10", output);
            Assert.Contains("text Preco Defense: 20", output);
            Assert.Contains("button Melhorar Ki Blast is not interactable", output);
            Assert.Contains("\"Power00\":1", play.PrefsText);
            Assert.Contains("\"Defense00\":1", play.PrefsText);
            Assert.Contains("\"Ki Blast00\":10", play.PrefsText);
            // At level ten the price text is cleared.
            Assert.Equal("", Find("Preco Ki Blast").GetComponent<Text>().text);
            PlayerProperties saved = Saved(play);
            // Each level adds 0.2: one level of Power gives 0.2 and ten of Ki Blast give 2.0,
            // compared to three decimals.
            Assert.Equal(0.2f, saved.attributesAdicional.adicionalDamage, 3);
            Assert.Equal(0.2f, saved.attributesAdicional.adicionalDefense, 3);
            Assert.Equal(2f, saved.attributesAdicional.adicionalKiBlast, 3);

            // The balance left by the run above is too low for another upgrade, so the video offer
            // appears.
            string shortOfMoney = play.Run(Open + "click Melhorar Ki\nwait 0.3\nshow");
            Assert.Contains("text TextoPropaganda: Watch a video and get 10 Diamante Azul", shortOfMoney);
            // The flag is static, so it is restored in finally; otherwise a failed assert would
            // leave videos off for later tests.
            AppodealAds.Unity.Android.AndroidAppodealClient.RewardedVideoReady = false;
            try
            {
                string noVideo = play.Run(Open + "click Melhorar Ki\nwait 0.3\nshow\nclick AssistirPropaganda");
                Assert.Contains("text TextoPropaganda: No video right now, try again later", noVideo);
                Assert.Contains("button AssistirPropaganda is not interactable", noVideo);
            }
            finally { AppodealAds.Unity.Android.AndroidAppodealClient.RewardedVideoReady = true; }
        }

        [Fact]
        public void NameColourCyclesAndIsBoughtWithBlueDiamonds()
        {
            using Play play = new Play();
            play.Seed("{\"DiamanteAzul\":40}");
            string output = play.Run(Open + "click StoreCorAnterior\nshow\nclick StoreCorProxima\nclick StoreCorProxima\nclick StoreComprarCor\nshow\n"
                + "click StoreCorProxima\nclick StoreComprarCor\nwait 0.3\nshow");
            Assert.Contains("text StoreCorPreco: 80", output);
            // 40 blue diamonds minus the 30 colour leaves 10, too few for the next colour.
            Assert.Contains("money: Diamante Amarelo 0, Diamante Vermelho 0, Diamante Azul 10", output);
            Assert.Contains("text TextoPropaganda: Watch a video and get 10 Diamante Azul", output);
            Assert.Equal(1, Saved(play).selectedColorID);
        }

        [Fact]
        public void SelectingAFighterKeepsItForTheMenuAndTheArena()
        {
            using Play play = new Play();
            play.Seed("{\"Transformacao00\":1}");
            play.Run(Open + "click StoreProximo\nclick StoreSelecionar");
            Assert.Equal(0, Saved(play).selectedCharacterID);
            Assert.Equal(1, Saved(play).selectedCharacterTransformations);

            play.Seed("{\"PersonagemLiberado10\":1}");
            play.Run(Open + "click StoreProximo\nclick StoreSelecionar");
            Assert.Equal(1, Saved(play).selectedCharacterID);
            // The selection must carry over into a created room, where Ana fights as Vega.
            string output = play.Run(Play.Connect("Ana") + "click IrCriarSala\nwait 0.6\ntype NomeSala Viloes\nclick ProximoModo\nclick ProximoModo\nclick ProximoModo\nclick ProximoModo\nclick Criar\nwait 1.5\nclick Play\nwait 1.5\nshow");
            Assert.Contains("fighter Ana at", output);
            Assert.Contains("character Vega", output);
            Assert.Equal("Vega", Player.instance.playerConfig.character.characterName);

            play.Run(Open + "click LojaAnterior\nclick LojaAlternativa\nclick LojaSelecionar", null);
            Assert.Equal(0, Saved(play).selectedCharacterID);
        }

        [Fact]
        public void SubMenusShowOneGroupAndBackLeavesTheShop()
        {
            using Play play = new Play();
            string output = play.Run(Open + "click Aba Cores\nclick Aba Cores\nshow\nclick StoreVoltar\nwait 1\nshow");
            Assert.Contains("button Aba Cores is not interactable", output);
            Assert.Contains("text LojaCorPreco: 0", output);
            // Only the output after the first show is checked, where the Cores tab must hide the
            // fighter group.
            Assert.DoesNotContain("LojaNome", output.Substring(output.IndexOf("> show")));
            Assert.Contains("scene 1 Menu", output);
        }
    }
}
