// The game's assets and prefabs as the project holds them: fighters with alternatives and transformations,
// specials, maps, colours, the Static Components prefab, the fighter (owner and proxy), gadget and map
// prefabs. Art is blank placeholders.
using System.Collections.Generic;
using uLink;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    class Assets
    {
        public const int GroundLayer = 8, DeathLayer = 9, FighterLayer = 10, ProxyLayer = 11, ReturnLayer = 14,
            GadgetTakenLayer = 15, GadgetLayer = 16, FreeCameraLayer = 17, DeadLayer = 19, AlphaLayer = 20;

        public ConfiguracaoLua config;
        public CharacterList characters;
        public MapList maps;
        public Others others;
        public GameObject staticComponents;
        public List<string> possibleCodes = new List<string> { "CHEAT1", "CHEAT2", "CHEAT3", "CHEAT4" };

        readonly Settings settings;

        public Assets(Settings settings)
        {
            this.settings = settings;
            Engine.BuildingAssets = true;
            try
            {
                others = MakeOthers();
                characters = MakeCharacters();
                maps = MakeMaps();
                config = ScriptableObject.CreateInstance<ConfiguracaoLua>();
                config.name = "ConfiguracaoLua";
                config.gameName = "Fighter";
                config.gameBundle = settings.gameBundle;
                config.gameVersion = settings.gameVersion;
                config.gameMapList = maps;
                config.gameCharacterList.Add(characters);
                config.gameHostConfig.Add(new ClientConfig { country = "Local", ipToConnect = settings.serverHost, port = settings.gamePort });
                staticComponents = MakeStaticComponents();
                Engine.RegisterResource("Static Components", staticComponents);
                Engine.RegisterResource(settings.fighterPrefab, MakeFighter(false));
                Engine.RegisterResource(settings.fighterProxyPrefab, MakeFighter(true));
                Engine.RegisterResource("Gadget", MakeGadget());
            }
            finally { Engine.BuildingAssets = false; }
            Layers();
        }

        /// <summary>The project's layer collision matrix: teammates don't hurt each other, the dead and a taken
        /// gadget touch no fighter, specials touch only fighters.</summary>
        static void Layers()
        {
            Physics2D.IgnoreLayerCollision(12, 12);
            Physics2D.IgnoreLayerCollision(13, 13);
            Physics2D.IgnoreLayerCollision(12, 21);
            Physics2D.IgnoreLayerCollision(13, 22);
            foreach (int fighter in new[] { FighterLayer, ProxyLayer, 12, 13 })
            {
                Physics2D.IgnoreLayerCollision(fighter, DeadLayer);
                Physics2D.IgnoreLayerCollision(fighter, GadgetTakenLayer);
            }
            foreach (int special in new[] { 21, 22, 23 })
                foreach (int other in new[] { GroundLayer, DeathLayer, ReturnLayer, FreeCameraLayer, AlphaLayer, DeadLayer, 21, 22, 23 })
                    Physics2D.IgnoreLayerCollision(special, other);
        }

        // ------------------------------------------------------------------ Others and colours
        Others MakeOthers()
        {
            Others o = ScriptableObject.CreateInstance<Others>();
            o.name = "Others";
            o.colorProps = new[]
            {
                Colour("Branco", "#FFFFFF", 0), Colour("Vermelho", "#FF3333", 30), Colour("Azul", "#3399FF", 50), Colour("Verde", "#33CC33", 80)
            };
            o.gadgetsSprites = new[] { new Sprite("Gadget Vida"), new Sprite("Gadget Transformacao"), new Sprite("Gadget Energia"), new Sprite("Gadget Dobro") };
            GameObject explosion = Obj("Explosao");
            explosion.AddComponent<SpriteRenderer>();
            o.explosaoObj = new[] { explosion };
            o.explosaoSoundEffect = new[] { new AudioClip("Explosao") };
            return o;
        }

        static ColorProps Colour(string name, string hex, int price)
        {
            ColorProps c = new ColorProps { color = Hex(hex), colorHex = hex, colorPrice = price };
            Set(c, "name", name);
            return c;
        }

        // ------------------------------------------------------------------ specials and fighters
        Especial Special(string name, float speed, bool grounded, bool destroyAfterDone, bool kiBlast, bool parado, float time, float timeToDestroy, bool runOn = false)
        {
            Especial e = ScriptableObject.CreateInstance<Especial>();
            e.name = name;
            e.especialSpeed = speed;
            e.especialGrounded = grounded;
            e.destroyAfterDone = destroyAfterDone;
            e.isKiBlast = kiBlast;
            e.especialParado = parado;
            e.especialTime = time;
            e.timeToDestroy = timeToDestroy;
            e.runOnSpecial = runOn;
            e.moveTime = 0.3f;
            e.moveSpeed = 6;
            GameObject root = Obj(name);
            root.AddComponent<SpriteRenderer>();
            EspecialReference reference = root.AddComponent<EspecialReference>();
            GameObject damage = Obj("Damage", root.transform, true, 23);
            BoxCollider2D box = damage.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = parado ? new Vector2(6, 1) : new Vector2(0.6f, 0.6f);
            box.offset = parado ? new Vector2(3, 0) : Vector2.zero;
            reference.especialConfig = damage.AddComponent<EspecialConfig>();
            e.especialObj = root;
            return e;
        }

        static EspecialPlayerConfig Use(Especial especial, float ki, float x, float time)
        {
            return new EspecialPlayerConfig { especial = especial, ki = ki, especialPos = new Vector2(x, 0), especialTime = time };
        }

        Character Fighter(string name, float damage, float defense, int price, Especial[] specials)
        {
            Character c = ScriptableObject.CreateInstance<Character>();
            c.name = name;
            c.characterName = name;
            c.characterAnimator = new RuntimeAnimatorController(name);
            c.characterFace = new Sprite(name + " Face");
            c.characterPose = new Sprite(name + " Pose");
            c.characterDamage = damage;
            c.characterDefesa = defense;
            c.jumpSpeedFirst = 8;
            c.jumpSpeedSecond = 7;
            c.jumpExtra = 1;
            c.flySpeed = 2;
            c.flyEnergyRate = 1;
            c.moveSpeed = 4;
            c.comboSpeed = 1;
            c.energyRate = 2;
            c.STRate = 4;
            c.especial1 = Use(specials[0], 3, 0.8f, 0.3f);
            c.especial2 = Use(specials[1], 5, 0.8f, 0.3f);
            c.kiBlast = Use(specials[2], 1, 0.6f, 0.1f);
            c.characterAuraColor = Color.yellow;
            c.characterAuraAuxiliarColor = Color.white;
            c.auraClip = new AnimatorOverrideController(name + " Aura");
            c.auraRaioClip = new AnimatorOverrideController(name + " Raio");
            c.characterPrice = price;
            return c;
        }

        /// <summary>A line of forms: each form transforms into the next and reverts to the one before.</summary>
        static CharacterAlternatives Line(string name, params Character[] forms)
        {
            for (int i = 0; i < forms.Length; i++)
            {
                if (i + 1 < forms.Length) forms[i].characterTransformacao = forms[i + 1];
                if (i > 0) forms[i].characterDestransformacao = forms[i - 1];
            }
            CharacterAlternatives line = new CharacterAlternatives { characterName = name };
            line.character.AddRange(forms);
            return line;
        }

        CharacterList MakeCharacters()
        {
            Especial onda = Special("Onda", 0, true, true, false, true, 0.3f, 1f);
            Especial disco = Special("Disco", 7, false, false, false, false, 0.3f, 1.5f);
            Especial kiBlast = Special("KiBlast", 9, false, false, true, false, 0.1f, 1f);
            Especial[] specials = { onda, disco, kiBlast };

            Character kaio = Fighter("Kaio", 10, 5, 0, specials);
            kaio.isDefault = true;
            kaio.modoIniciante = true;
            Character kaioSuper = Fighter("Kaio Super", 14, 6, 800, specials);
            kaioSuper.modoIniciante = true;
            kaioSuper.godMode = false;
            Character kaioDeus = Fighter("Kaio Deus", 18, 8, 2000, specials);
            kaioDeus.godMode = true;
            Character treino = Fighter("Kaio Treino", 11, 5, 300, specials);
            Character treinoSuper = Fighter("Kaio Treino Super", 15, 6, 900, specials);

            Character vega = Fighter("Vega", 12, 6, 500, specials);
            vega.modoVilao = true;
            Character vegaSuper = Fighter("Vega Super", 16, 7, 1000, specials);
            vegaSuper.modoVilao = true;

            Character bils = Fighter("Bils", 20, 9, 5000, specials);
            bils.godMode = true;
            bils.modoVilao = true;
            Character evento = Fighter("Bils Evento", 22, 9, 100, specials);
            evento.isEvent = true;

            CharacterList list = ScriptableObject.CreateInstance<CharacterList>();
            list.name = "CharacterList";
            list.characterTree.Add(new CharacterTree { characterName = "Kaio" });
            list.characterTree[0].characterAlternatives.Add(Line("Kaio", kaio, kaioSuper, kaioDeus));
            list.characterTree[0].characterAlternatives.Add(Line("Kaio Treino", treino, treinoSuper));
            list.characterTree.Add(new CharacterTree { characterName = "Vega" });
            list.characterTree[1].characterAlternatives.Add(Line("Vega", vega, vegaSuper));
            list.characterTree.Add(new CharacterTree { characterName = "Bils" });
            list.characterTree[2].characterAlternatives.Add(Line("Bils", bils));
            list.characterTree[2].characterAlternatives.Add(Line("Bils Evento", evento));
            return list;
        }

        // ------------------------------------------------------------------ maps
        MapList MakeMaps()
        {
            MapList list = ScriptableObject.CreateInstance<MapList>();
            list.name = "MapList";
            list.mapList.Add(Map("Planicie", Color.green, 6));
            list.mapList.Add(Map("Deserto", Color.yellow, 8));
            return list;
        }

        Map Map(string name, Color color, float limit)
        {
            Map map = ScriptableObject.CreateInstance<Map>();
            map.name = name;
            map.mapName = name;
            map.background = new Sprite(name + " Fundo");
            map.mapColor = color;
            map.cameraLimite = limit;
            map.cameraStartPos = new Vector3(0, 2, -10);
            map.instantiateMapPos = Vector3.zero;

            GameObject root = Obj("Mapa " + name);
            Solid("Chao", root.transform, -5, -0.5f, 50, 1, GroundLayer);
            Solid("Plataforma", root.transform, 6, 3, 4, 0.5f, GroundLayer);
            Solid("Abismo", root.transform, 30, -6, 20, 1, DeathLayer);
            Solid("Retorno", root.transform, -25, 5, 1, 20, ReturnLayer);
            Zone("Zona Livre", root.transform, 15, 2, 4, 4, FreeCameraLayer);
            GameObject arvore = Zone("Arvore", root.transform, -8, 1, 2, 2, AlphaLayer);
            arvore.AddComponent<AlphaObject>().spriteRenderer = arvore.AddComponent<SpriteRenderer>();
            GameObject tile = At("Tile Piscante", root.transform, 2, 4);
            tile.AddComponent<MeshRenderer>();
            Tiled2Unity.TileAnimator animator = tile.AddComponent<Tiled2Unity.TileAnimator>();
            animator.StartTime = 0.2f;
            animator.Duration = 0.2f;
            animator.TotalAnimationTime = 0.6f;
            GameObject agua = At("Agua", root.transform, -2, -0.4f);
            agua.AddComponent<MeshRenderer>();
            agua.AddComponent<Tiled2Unity.TiledInitialShaderProperties>().InitialOpacity = 0.5f;
            map.mapObject = root;
            return map;
        }

        static GameObject Solid(string name, Transform parent, float x, float y, float w, float h, int layer)
        {
            GameObject go = At(name, parent, x, y, layer);
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
            return go;
        }

        static GameObject Zone(string name, Transform parent, float x, float y, float w, float h, int layer)
        {
            GameObject go = Solid(name, parent, x, y, w, h, layer);
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            return go;
        }

        // ------------------------------------------------------------------ Static Components
        GameObject MakeStaticComponents()
        {
            GameObject root = Obj("Static Components");
            StaticComponents sc = root.AddComponent<StaticComponents>();

            SoundManager sound = root.AddComponent<SoundManager>();
            sound.audioSourceLoop = Obj("Musica", root.transform).AddComponent<AudioSource>();
            sound.audioSource = Obj("Efeitos", root.transform).AddComponent<AudioSource>();
            sound.menuSound = new AudioClip("Musica Menu");
            sound.battleSound = new AudioClip("Musica Batalha");
            string[] clips = { "Pouso", "Soco", "Soco Forte", "Pulo", "Derrotou", "Morte", "Botao", "Ki Blast" };
            sound.audioClips = System.Array.ConvertAll(clips, c => new AudioClip(c));
            sc.soundManager = sound;

            DinheiroManager money = root.AddComponent<DinheiroManager>();
            GameObject hud = Obj("Moedas", root.transform);
            money.dinheiroList.Add(new Dinheiro { dinheiroName = "Diamante Amarelo", saveName = "@$Q$@", moneyBackup = "0", dinheiroColor = Color.yellow, dinheiroText = Label("Diamante Amarelo", hud.transform) });
            money.dinheiroList.Add(new Dinheiro { dinheiroName = "Diamante Vermelho", saveName = "DiamanteVermelho", moneyBackup = "0", dinheiroColor = Color.red, dinheiroText = Label("Diamante Vermelho", hud.transform) });
            money.dinheiroList.Add(new Dinheiro { dinheiroName = "Diamante Azul", saveName = "DiamanteAzul", moneyBackup = "0", dinheiroColor = Hex("#3399FF"), dinheiroText = Label("Diamante Azul", hud.transform) });
            sc.dinheiroManager = money;

            sc.playerAttributes = root.AddComponent<PlayerAttributes>();
            sc.propaganda = root.AddComponent<Propaganda>();
            sc.propaganda.appKey = "local";

            GameObject net = Obj("Network Client", root.transform);
            net.AddComponent<uLinkNetworkView>().sceneViewID = settings.clientViewID;
            sc.networkClient = net.AddComponent<NetworkClient>();
            sc.roomConfig = root.AddComponent<RoomConfig>();
            sc.roomConfig.roomCanFly = true;
            sc.configuracaoBase = root.AddComponent<ConfiguracaoBase>();
            sc.configuracaoBase.gameVersion = settings.gameVersion;
            sc.configuracaoBase.version = settings.currentVersion;
            sc.configuracaoBase.coinRate = 1;
            sc.configuracaoBase.bundleID = settings.gameBundle;
            sc.networkClient.configuracaoLua = sc.configuracaoBase;
            sc.googlePlayManager = root.AddComponent<GooglePlayManager>();
            sc.googlePlayManager.loginFeedback = Label("Login", root.transform);

            sc.configuracaoLua = config;
            sc.mapList = maps;
            sc.others = others;
            return root;
        }

        // ------------------------------------------------------------------ fighter, gadget
        GameObject MakeFighter(bool proxy)
        {
            GameObject root = Obj(proxy ? settings.fighterProxyPrefab : settings.fighterPrefab, null, true, proxy ? ProxyLayer : FighterLayer, "Player");
            Rigidbody2D rb = root.AddComponent<Rigidbody2D>();
            rb.isKinematic = proxy;
            rb.gravityScale = 2;
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.size = new Vector2(0.6f, 1f);
            body.isTrigger = proxy;
            CircleCollider2D circle = root.AddComponent<CircleCollider2D>();
            circle.radius = 0.3f;
            circle.enabled = false;
            root.AddComponent<uLinkNetworkView>();

            GameObject animationObj = Obj("Animacao", root.transform);
            Animator animator = animationObj.AddComponent<Animator>();
            AnimationController animation = root.AddComponent<AnimationController>();
            animation.animator = animator;

            PlayerComponents pc = root.AddComponent<PlayerComponents>();
            pc.rb = rb;
            pc.circleCollider2D = circle;
            pc.isProxy = proxy;
            pc.animationController = animation;
            pc.PlayerGUI = Obj("GUI", root.transform).transform;
            pc.playerNameText = new[] { Obj("Nome Sombra", pc.PlayerGUI).AddComponent<TextMesh>(), Obj("Nome", pc.PlayerGUI).AddComponent<TextMesh>() };
            pc.auraObj = Obj("Aura", root.transform, false);
            pc.auraAnimator = pc.auraObj.AddComponent<Animator>();
            pc.aura = pc.auraObj.AddComponent<SpriteRenderer>();
            pc.auraAuxiliar = Obj("Aura Auxiliar", pc.auraObj.transform).AddComponent<SpriteRenderer>();
            pc.auraRaio = Obj("Raio", pc.auraObj.transform, false);
            pc.auraRaioAnimator = pc.auraRaio.AddComponent<Animator>();
            pc.damageObj = Obj("Dano", root.transform, false, proxy ? ProxyLayer : FighterLayer, "ProxyDamage");
            BoxCollider2D hit = pc.damageObj.AddComponent<BoxCollider2D>();
            hit.isTrigger = true;
            hit.size = new Vector2(1.2f, 1f);
            GameObject trail = Obj("Rastro", root.transform);
            trail.AddComponent<TrailRenderer>();
            trail.AddComponent<SetLayer>();

            Life life = root.AddComponent<Life>();
            life.lifeBar = Obj("Barra de Vida", pc.PlayerGUI).transform;
            pc.life = life;
            RPCS rpcs = root.AddComponent<RPCS>();
            rpcs.playerComponentes = pc;
            pc.rpcs = rpcs;
            PlayerCallback callback = root.AddComponent<PlayerCallback>();
            pc.playerCallback = callback;
            root.AddComponent<OnInstantiate>().playerComponents = pc;
            SmoothTransform smooth = root.AddComponent<SmoothTransform>();
            smooth.playerComponents = pc;
            smooth.scaleObj = animationObj.transform;
            smooth.isProxy = proxy;
            if (proxy) return root;

            Player player = root.AddComponent<Player>();
            callback.controller = player;
            player.multiplayer = true;
            player.groundCheck = At("Pe", root.transform, 0, -0.55f).transform;
            player.groundCheckRadius = 0.1f;
            player.whatIsGround = 1 << GroundLayer;
            player.localEspecial = At("Local Especial", root.transform, 0.8f, 0).transform;
            GameObject energizar = Obj("Energizar", root.transform, false);
            GameObject auxiliar = Obj("Energia Auxiliar", energizar.transform);
            auxiliar.AddComponent<SpriteRenderer>();
            Obj("Energia", energizar.transform).AddComponent<SpriteRenderer>();
            player.playerConfig = new PlayerConfig
            {
                rb = rb, animationObj = animationObj.transform, animationController = animation, character = characters.characterTree[0].GetFirstCharacter(0),
                playerEspecial = root.AddComponent<PlayerEspecial>(), playerCallback = callback, playerComponentes = pc,
                energizarObj = energizar, auraAnimator = energizar.AddComponent<Animator>(), energizarAuxiliarOBj = auxiliar
            };
            return root;
        }

        static GameObject MakeGadget()
        {
            GameObject root = Obj("Gadget", null, true, GadgetLayer, "Gadget");
            BoxCollider2D box = root.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            root.AddComponent<uLinkNetworkView>();
            root.AddComponent<GadgetConfig>().gadGetRenderer = root.AddComponent<SpriteRenderer>();
            return root;
        }
    }
}
