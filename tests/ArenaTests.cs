// Arena: enter, controls, combat between two players, gadgets, chat and log, other fighters, pause and
// leave, camera, lost connection, map pieces (A1-A10).
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ArenaTests
    {
        /// <summary>
        /// There are no braces so this can sit inside a larger seed object. It buys the first
        /// transformation, which Transformar needs.
        /// </summary>
        const string Owns1 = "\"Transformacao00\":1,\"PlayerProperties\":\"{\\\"C\\\":0,\\\"A\\\":0,\\\"T\\\":1,\\\"Cr\\\":2,\\\"AT\\\":{\\\"DA\\\":0.5,\\\"DE\\\":0.0,\\\"KI\\\":0.0,\\\"KIB\\\":0.0}}\"";

        /// <summary>Connects, creates a room (extra commands set it up) and spawns the fighter.</summary>
        static string Enter(string name, string setup = "", bool play = true)
        {
            // The setup commands come before Criar so they change the room before it is made.
            // Without play, the fighter is not spawned.
            return Play.Connect(name) + "click IrCriarSala\nwait 0.6\ntype NomeSala Arena de " + name + "\n" + setup + "click Criar\nwait 1.5\n" + (play ? "click Play\nwait 1.5\n" : "");
        }

        /// <summary>
        /// The wait before SalaAleatoria gives the host time to create its room, so the random join
        /// finds it.
        /// </summary>
        static string Join(string name, float after) { return Play.Connect(name) + "wait " + after + "\nclick SalaAleatoria\nwait 1.5\nclick Play\nwait 1.5\n"; }

        static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(o => o.name == name); }

        /// <summary>
        /// Output is read to the end before waiting; otherwise a child that fills its output pipe
        /// would block and WaitForExit would never return.
        /// </summary>
        static string Finish(Process other)
        {
            string text = other.StandardOutput.ReadToEnd();
            other.WaitForExit();
            return text;
        }

        [Fact]
        public void EnteringShowsTheMapAndPlaySpawnsTheFighter()
        {
            using Play play = new Play();
            play.Seed("{" + Owns1 + "}");
            using Raw other = new Raw(play, "Caio");
            // The first show runs before Play, so the "Tap to respaw.." text is checked before the
            // fighter exists.
            string output = play.Run(Enter("Ana", "click ProximoModo\nclick ProximoMapa\n", false) + "show\nclick Play\nshow\nwait 1.5\nshow");
            Assert.Contains("text PlayTexto: Tap to respaw..", output);
            Assert.Contains("text PlayTexto: Respawning..", output);
            Assert.Contains("text PlacarTimeA: 0", output);
            Assert.Contains("fighter Ana at (-4.61, 0.50, 0.00)", output);
            Assert.NotNull(Find("Mapa Deserto(Clone)"));
            Assert.Equal(8, ArenaComponents.instance.playerCamera.limit);
            Assert.Equal("Deserto Fundo", ArenaComponents.instance.arenaConfig.background.sprite.name);
            PlayerComponents fighter = Player.instance.GetComponent<PlayerComponents>();
            Assert.Equal(12, fighter.gameObject.layer);
            Assert.Equal(Color.green, fighter.playerNameText[1].color);
            Assert.Equal("Kaio Face", ArenaComponents.instance.hud.characterFace.sprite.name);
            Assert.Equal(10.5f, fighter.attributesTotal.totalDamage, 3);
            Assert.Equal(4, Player.instance.moveSpeed);
            Assert.Equal(2, fighter.rb.gravityScale);
            Assert.True(Find("TelaJogo").activeSelf);
            Assert.False(AppodealAds.Unity.Android.AndroidAppodealClient.BannerShown);
            Assert.Equal("Musica Batalha", StaticComponents.instance.soundManager.audioSourceLoop.clip.name);
        }

        [Fact]
        public void KeysAndTouchPadMoveJumpAndFly()
        {
            using Play play = new Play();
            play.Seed("{}");
            var at = new System.Collections.Generic.Dictionary<string, Vector3>();
            var facing = new System.Collections.Generic.Dictionary<string, float>();
            System.Action<string> look = name =>
            {
                at[name] = Player.instance.transform.position;
                facing[name] = Player.instance.playerConfig.animationObj.localScale.x;
            };
            // Holding O for 2 s energizes before flying, and then three quick Spaces take the
            // fighter into the air.
            const string fly = "key O down\nwait 2\nkey O up\nwait 0.1\npress Space\nwait 0.05\npress Space\nwait 0.05\npress Space\nwait 1\n# flying\n";
            string output = play.Run(Enter("Ana") + "# start\nkey D down\nwait 0.5\nkey D up\nwait 0.1\n# right\nkey A down\nwait 0.2\nkey A up\nwait 0.1\n# left\n"
                + "touch Right\nwait 0.5\ntouch ALT-Right\nwait 0.1\n# touch\npress Space\nwait 0.3\n# jump\nshow\npress Space\nwait 0.3\n# double\nshow\nwait 1.5\ntouch Jump\nwait 0.3\n# tap jump\ntouch ALT-Jump\nwait 1.5\n"
                + fly + "touch ALT-Jump\nwait 2\n# landed", null, name => { look(name); if (name == "flying") Assert.True(Player.instance.isFly); });
            // At moveSpeed 4, 0.5 s gives about 2 units. The 1.8 to 2.4 range leaves room for
            // frame timing.
            Assert.InRange(at["right"].x - at["start"].x, 1.8f, 2.4f);
            Assert.Equal(1, facing["right"]);
            Assert.True(at["left"].x < at["right"].x);
            Assert.Equal(-1, facing["left"]);
            Assert.InRange(at["touch"].x - at["left"].x, 1.8f, 2.4f);
            Assert.Equal(1, facing["touch"]);
            Assert.True(at["jump"].y > 1.5f);
            Assert.True(at["double"].y > at["jump"].y);
            Assert.Contains("animation Double Jump", output);
            Assert.True(at["tap jump"].y > 1.5f);
            Assert.True(at["flying"].y > 3f);
            // The landed height matches the 0.50 spawn height checked in the entering test.
            Assert.Equal(0.5f, at["landed"].y, 2);

            // With Voar off, the same key sequence must never set isFly at any marker.
            play.Run(Enter("Ana", "toggle Voar off\n") + fly, null, name => Assert.False(Player.instance.isFly));
        }

        [Fact]
        public void EnergizeFillsTheBarsAndTransformationsStayWithinWhatWasBought()
        {
            using Play play = new Play();
            play.Seed("{" + Owns1 + "}");
            string output = play.Run(Enter("Ana") + "click Transformar\nkey O down\nwait 3\nshow\nkey O up\nwait 0.1\nclick Transformar\nwait 0.5\nshow\n"
                + "key O down\nwait 3\nkey O up\nwait 0.1\nshow\nclick Destransformar\nwait 0.5\nshow");
            // The "> show" echoes split the output, so shows[i] holds what the i-th show printed.
            // Skip(1) drops the text before the first show.
            string[] shows = output.Split("> show").Skip(1).ToArray();
            Assert.Contains("button Transformar is not interactable", output);
            Assert.Contains("bar ST: 10/10", shows[0]);
            Assert.Contains("bar KI: 6", shows[0]);
            Assert.Contains("animation Energizando", shows[0]);
            Assert.Contains("character Kaio Super", shows[1]);
            Assert.Contains("buttons: Destransformar", shows[1]);
            Assert.Contains("bar ST: 0/10", shows[2]);
            Assert.Contains("buttons: Destransformar", shows[2]);
            // Removing carriage returns lets "\n" match on either line ending.
            Assert.Contains("character Kaio\n", shows[3].Replace("\r", ""));
        }

        [Fact]
        public void SpecialsSpendKiAndKeepTheirCooldownAndGroundRules()
        {
            using Play play = new Play();
            play.Seed("{}");
            var seen = new System.Collections.Generic.Dictionary<string, int[]>();
            string output = play.Run(Enter("Ana") + "press Q\nwait 0.5\n# none\nkey O down\nwait 4\nkey O up\nwait 0.1\npress R\nwait 0.2\n# blast\n"
                + "press Q\nwait 1.2\npress Q\nwait 0.4\n# onda\nwait 1.5\npress Space\nwait 0.1\npress Q\nwait 0.4\n# air\nshow\nwait 1.5\npress Q\nwait 0.1\n# hit\nwait 0.5\n# dead", null, name =>
            {
                // A hit during the wind-up kills the fighter; its special must not come out.
                if (name == "hit") Player.instance.GetComponent<Life>().Damage(1, "Bruno", 7, 0, true);
                // Each marker records the number of KiBlast and Onda objects alive at that moment.
                seen[name] = new[] { Engine.SceneObjects().Count(o => o.name == "KiBlast(Clone)"), Engine.SceneObjects().Count(o => o.name == "Onda(Clone)") };
            });
            Assert.Equal(new[] { 0, 0 }, seen["none"]);
            Assert.Equal(new[] { 1, 0 }, seen["blast"]);
            Assert.Equal(1, seen["onda"][1]);
            Assert.Equal(0, seen["air"][1]);
            Assert.Equal(0, seen["dead"][1]);
            Assert.Contains("Delay Especial", output);
            Assert.Contains("bar KI: 4.04/10", output);
        }
    
        [Fact]
        public void SpecialsOfOnePlayerKillTheOtherWhoSeesTheDeathScreenAndRespawns()
        {
            using Play play = new Play();
            play.Seed("{" + Owns1 + "}");
            // The victim walks right and then idles 14 s, long enough to be killed and see the
            // death screen before clicking Play.
            Process other = play.Other(Join("Bruno", 4) + "key D down\nwait 0.5\nkey D up\nwait 14\nshow\nclick Play\nwait 2\nshow\n");
            float lifeSeen = -1;
            string output = play.Run(Enter("Ana", "click ProximoModo\n") + "wait 6\nkey O down\nwait 6\nkey O up\nwait 0.1\npress Q\nwait 1.6\npress Q\nwait 1.2\n# hit\nwait 0.4\n"
                + "press Q\nwait 3\nshow\nkey Escape down\nwait 0.1\nkey Escape up\nwait 0.5\nclick Abandonar\nwait 1.5\nshow", null,
                _ => lifeSeen = Engine.SceneObjects().Select(o => o.GetComponent<PlayerComponents>()).First(p => p != null && p.isProxy).life.lifeBar.localScale.x);
            string victim = Finish(other);

            // The hook runs only at the single "# hit" marker, so this is the proxy's bar right
            // after the second special.
            Assert.Equal(0.2f, lifeSeen, 2);
            Assert.Contains("text Log0: <color=#3399FF>Ana</color><color=#a52a2aff> Defeated </color><color=#FFFFFF>Bruno</color>", output);
            Assert.Contains("text PlacarTimeA: 1", output);
            Assert.Contains("Derrou Inimigo", output);
            Assert.Contains("Score reported: 1", output);
            Assert.Contains("money: Diamante Amarelo 10,", output);
            Assert.Contains("scene 1 Menu", output);
            Assert.Contains("Ads: interstitial shown", victim);
            Assert.Contains("text PlayTexto: Tap to respaw..", victim);
            Assert.Contains("text Log0: <color=#3399FF>Ana</color><color=#a52a2aff> Defeated </color><color=#FFFFFF>Bruno</color>", victim);
            Assert.Contains("fighter Bruno at (-4.61, 0.50, 0.00)", victim);
        }

        [Fact]
        public void DefeatStreakPaysMoreWithTheDoubleRewardAndRestartsAfterFour()
        {
            using Play play = new Play(s => s.coinRate = 5);
            play.Seed("{}");
            // The fighter is not spawned, and all five defeats run in one callback with gadget 3
            // set first.
            play.Run(Enter("Ana", "", false) + "# streak", null, _ =>
            {
                HUD hud = ArenaComponents.instance.hud;
                StaticComponents.instance.others.SetGadget(3, null);
                for (int i = 0; i < 5; i++) hud.DerrotouInimigo();
            });
            HUD done = ArenaComponents.instance.hud;
            Assert.Equal(5, (int)done.totalKillCount);
            Assert.Equal(0, done.recompensaExtra);
            // Kills one to four pay 20, 30, 40 and 60, and the fifth, after the streak restarts,
            // pays 10, for 160 in all.
            Assert.Equal((10 + 10) + (20 + 10) + (30 + 10) + (50 + 10) + 10, (int)StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo").dinheiroAcumulado);
            Assert.Equal("10", done.derrotouMoney.text);
        }
    
        /// <summary>Runs the check on every frame from the hook on (the other player acts on its own clock).</summary>
        static void Watch(System.Action check) { Engine.BeforeUpdate += check; }

        [Fact]
        public void OtherFightersFollowTheOwnersStateAndShowTheirSpecials()
        {
            using Play play = new Play();
            play.Seed("{}");
            // Bruno gets his own seed with the transformation, so his Transformar works while Ana
            // owns nothing.
            Process other = play.Other(Join("Bruno", 4) + "key A down\nwait 0.1\nkey A up\npress P\nwait 0.2\npress P\nwait 1\nkey O down\nwait 3\nkey O up\nwait 0.1\n"
                + "click Transformar\nwait 0.5\npress R\nwait 0.5\nkey D down\nwait 7\nkey D up\nwait 2\n", "{" + Owns1 + "}");
            bool turned = false, aura = false, super = false, special = false, faded = false;
            float life = 1;
            // The 26 s wait outlasts Bruno's whole script, so every state he goes through can
            // reach Ana's proxy.
            play.Run(Enter("Ana") + "# watch\nwait 26", null, _ => Watch(() =>
            {
                PlayerComponents proxy = Engine.SceneObjects().Select(o => o.GetComponent<PlayerComponents>()).FirstOrDefault(p => p != null && p.isProxy);
                if (proxy != null)
                {
                    turned |= proxy.GetAnimationObj().localScale.x == -1;
                    aura |= proxy.auraObj.activeSelf;
                    super |= proxy.currentCharacter.characterName == "Kaio Super";
                    faded |= proxy.gameObject.layer == 19;
                }
                special |= Engine.SceneObjects().Any(o => o.name == "KiBlast(Clone)" && o.transform.GetChild(0).tag == "ProxyEspecial");
                // The lowest life seen is kept, since Ana may respawn at full life before the end.
                if (Player.instance != null) life = Mathf.Min(life, Player.instance.GetComponent<PlayerComponents>().GetLife());
            }));
            Finish(other);
            Assert.True(turned);
            Assert.True(aura);
            Assert.True(super);
            Assert.True(special);
            Assert.True(faded);
            Assert.True(life < 1);
        }

        [Fact]
        public void TouchingAGadgetGivesItsEffectAndLogsIt()
        {
            using Play play = new Play(s => { s.gadgetId = 2; s.gadgetInterval = 3; });
            play.Seed("{" + Owns1 + "}");
            string output = play.Run(Enter("Ana", "toggle Gadgets on\n") + "wait 1.5\nshow\nkey D down\nwait 0.5\nkey D up\nwait 0.5\nshow\n# gadgets", null, _ =>
            {
                Controller fighter = Player.instance;
                fighter.playerConfig.playerComponentes.Damage(0.5f, "X", 9, 0, true);
                StaticComponents.instance.others.SetGadget(0, fighter);
                Assert.Equal(0.8f, fighter.playerConfig.playerComponentes.GetLife(), 2);
                StaticComponents.instance.others.SetGadget(1, fighter);
                Assert.Equal("Kaio Super", fighter.playerConfig.playerComponentes.currentCharacter.characterName);
            });
            Assert.Contains("text Log0: <color=#FFFF4D> Gadget Spawned</color>", output);
            Assert.Contains("text Log1: <color=#3399FF>Ana</color><color=#A52AFF> Owned Gadget</color>", output);
            Assert.Contains("bar KI: 5/10", output);
            Assert.Null(Find("Gadget(Clone)"));

        }

        [Fact]
        public void ArenaChatReachesTheRoomAndKeepsFiveChatAndFourLogLines()
        {
            using Play play = new Play();
            using Raw other = new Raw(play, "Caio");
            string output = play.Run(Enter("Ana", "", false) + "# join\ntype ChatArena ola sala\nclick EnviarChatArena\nwait 0.5\n# talk\nwait 1\nshow", null, name =>
            {
                // The raw client joins the same room through RPCs, as a real player would.
                if (name == "join") other.Rpc(1, "ConnectRoom", 1).Rpc(1, "JoinPlayerToGroup");
                if (name != "talk") return;
                // Five chat lines and five deaths are sent, one more than the log keeps, so the
                // oldest log line must be dropped.
                for (int i = 0; i < 5; i++) other.Rpc(3, "UpdateChat", "Caio", "fala " + i, 1).Rpc(3, "Death", "Ana", 9, 0, 1);
            });
            // The chat from this client must reach the room exactly once.
            Assert.Single(other.Rpcs("UpdateChat"), m => (string)m["args"][1] == "ola sala");
            Assert.Contains("text ChatArena0: <color=#FF3333>Caio</color>: fala 0", output);
            Assert.Contains("text ChatArena4: <color=#FF3333>Caio</color>: fala 4", output);
            Assert.Contains("text Log3: <color=#FFFFFF>Ana</color><color=#a52a2aff> Defeated </color><color=#FF3333>Caio</color>", output);
            Assert.Equal(5, ArenaComponents.instance.arenaChat.messageChatList.Count);
            Assert.Equal(4, ArenaComponents.instance.arenaChat.messageList.Count);
        }

        [Fact]
        public void EscapePausesOnceAndLeavingPaysTheMatchAndPlaysTheMenuMusic()
        {
            using Play play = new Play();
            play.Seed("{}");
            EasyTween pause = null;
            // A second Escape must leave the pause open rather than toggle it shut.
            string output = play.Run(Enter("Ana") + "press Escape\nwait 0.3\npress Escape\nwait 0.3\n# paused\nclick Continuar\nwait 0.3\npress Escape\nwait 0.3\n# again\n"
                + "# coins\nclick Abandonar\npress Escape\n# left\nwait 1.5\nshow", null, name =>
            {
                pause = pause ?? ArenaComponents.instance.arenaConfig.pauseTween;
                if (name == "paused" || name == "again") Assert.True(pause.isOpen);
                if (name == "left") Assert.True(pause.isOpen);
                // Coins are added just before leaving, so the 25 in the saved money comes from
                // this match.
                if (name == "coins") StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo").AdicionarDinheiroAcumulado(25);
                if (name == "left") Assert.Equal("Musica Menu", StaticComponents.instance.soundManager.audioSourceLoop.clip.name);
            });
            Assert.Contains("scene 1 Menu", output);
            Assert.Contains("money: Diamante Amarelo 25,", output);
            Assert.True(StaticComponents.instance.soundManager.audioSourceLoop.isPlaying);
        }
    
        [Fact]
        public void CameraFollowsWithinTheLimitAndLetsGoInFreeZonesAndAtDeath()
        {
            using Play play = new Play();
            play.Seed("{}");
            float maxX = 0, tree = 1;
            bool freed = false;
            string output = play.Run(Enter("Ana") + "# watch\nkey A down\nwait 0.8\n# behind\nkey A up\nwait 0.3\nkey D down\nwait 5.5\n# zone\nwait 1\n# past\nwait 3\nkey D up\nwait 3\n# dead", null, name =>
            {
                PlayerCamera camera = ArenaComponents.instance.playerCamera;
                SpriteRenderer arvore = Find("Arvore").GetComponent<SpriteRenderer>();
                if (name == "watch") Watch(() => { maxX = Mathf.Max(maxX, camera.transform.position.x); freed |= !camera.follow; });
                if (name == "behind") tree = arvore.color.a;
                if (name == "zone") Assert.False(camera.follow);
                if (name == "past") Assert.True(camera.follow);
                if (name == "dead") Assert.False(camera.follow);
            });
            Assert.Equal(0.5f, tree);
            Assert.Equal(1f, Find("Arvore").GetComponent<SpriteRenderer>().color.a);
            // The camera stops at x = 6 even though the fighter walks right for longer.
            Assert.Equal(6f, maxX);
            Assert.True(freed);
            Assert.Equal(-10f, ArenaComponents.instance.playerCamera.transform.position.z);
        }

        [Fact]
        public void LostConnectionTakesTheArenaAndTheShopBackToTheMenu()
        {
            // The first play is disposed before the shop run starts its own server.
            using (Play play = new Play())
            {
                // Only the output after the marker counts, since earlier output may already
                // contain the menu scene.
                string output = play.Run(Enter("Ana") + "# stop\nwait 1.5\nshow", null, _ => play.Server.Stop());
                Assert.Contains("scene 1 Menu", output.Substring(output.IndexOf("# stop")));
            }
            using Play shop = new Play();
            string fromShop = shop.Run(Play.Connect("Ana") + "click LojaLobby\nwait 1\nshow\n# stop\nwait 1.5\nshow", null, _ => shop.Server.Stop());
            Assert.Contains("scene 2 Loja", fromShop);
            Assert.Contains("scene 1 Menu", fromShop.Substring(fromShop.IndexOf("# stop")));
        }

        [Fact]
        public void MapPiecesKillReturnBlinkAndSetTheirLooks()
        {
            using Play play = new Play();
            play.Seed("{}");
            bool blinkOn = false, blinkOff = false;
            string output = play.Run(Enter("Ana") + "# watch\nkey A down\nwait 5.2\n# returned\nkey A up\nkey D down\nwait 7.5\nkey D up\nwait 1.5\nshow", null, name =>
            {
                MeshRenderer tile = Find("Tile Piscante").GetComponent<MeshRenderer>();
                if (name == "watch") Watch(() => { blinkOn |= tile.enabled; blinkOff |= !tile.enabled; });
                if (name != "returned") return;
                Assert.True(Player.instance.transform.position.y > 2);
                TrailRenderer trail = Find("Rastro").GetComponent<TrailRenderer>();
                // Sorting layer and order are both expected to be 20.
                Assert.Equal(new[] { 20, 20 }, new[] { trail.sortingLayerID, trail.sortingOrder });
            });
            Assert.True(blinkOn && blinkOff);
            // A map piece kills the fighter, so the log shows Ana defeated by herself.
            Assert.Contains("text Log0: <color=#FFFFFF>Ana</color><color=#a52a2aff> Defeated </color><color=#FFFFFF>Ana</color>", output);
            Assert.Contains("text PlayTexto: Tap to respaw..", output);
            Assert.Equal(0.5f, Find("Agua").GetComponent<MeshRenderer>().material.GetColor("_Color").a);
        }
    }
}
