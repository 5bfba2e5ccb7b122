/*
 * Drives one player in the arena: movement, grounding, jumping and flight, energy (ki) and
 * transformation gauge (ST) charging, specials and ki blasts, combos and death. Input methods such
 * as Jump, Combo, Especial and Energizar change velocity, flags and timers. LateUpdate then
 * advances fly drain, the combo timer and charging, and it picks the vertical speed. FixedUpdate
 * reads grounding into PodePular and writes the Rigidbody2D velocity. Animation changes go through
 * the Action setter. In multiplayer, character values come from playerComponentes.currentCharacter
 * and network calls go through rpcs; otherwise they come from playerConfig.character.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class Controller : Tools {
    public bool multiplayer;
    public Transform groundCheck;
    public float groundCheckRadius;
    public LayerMask whatIsGround;
    public bool podePular;
    /// <summary>
    /// OverlapCircle returns a collider on the whatIsGround layers within groundCheckRadius of
    /// groundCheck, and Unity's object-to-bool conversion makes this true whenever one is found.
    /// </summary>
    public bool grounded { get { return Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround); } }
    /// <summary>
    /// Set every physics step from grounded, and its side effects run only on a change. On landing
    /// it ends any flight, picks Idle or Run from horizontal speed (IsVelocityX is true when that
    /// speed rounds to zero), plays sound 0 and clears the jump count. On leaving the ground it
    /// shows Jump unless a combo owns the animation.
    /// </summary>
    public bool PodePular
    {
        get
        {
            return podePular;
        }

        set
        {
            if (PodePular != value)
            {
                if (value)
                {
                    if (isFlyStarted)
                    {
                        isFlyStarted = false;
                        ResetFly();
                    }

                    if (!isCombo)
                    {
                        if (playerConfig.IsVelocityX())
                        {
                            SetAnimation("Idle");
                        }
                        else if (!playerConfig.IsVelocityX())
                        {
                            SetAnimation("Run");
                        }
                    }

                    StaticComponents.instance.soundManager.PlaySound(0);

                    //Reseta os pulos aqui, quando o player pode pular
                    ResetJump();
                }
                else if (!value && !isCombo)
                {
                    SetAnimation("Jump");
                }
            }

            podePular = value;
        }
    }

    private string action;
    /// <summary>
    /// Sends the name to the animation controller only when it differs from the current one. A
    /// current action containing "Especial" is always reissued, so a repeated special plays again.
    /// Setting it to string.Empty, as the transformation methods do, lets the next name through.
    /// </summary>
    public string Action
    {
        get
        {
            return action;
        }

        set
        {
            if (Action != value || Action.Contains("Especial"))
            {
                playerConfig.animationController.SetAnimation(value);
                action = value;
            }
        }
    }


    public void SetAnimation(string arg)
    {
        Action = arg;
    }

    [Header("Fly")]
    public float flySpeed;
    public bool isFlyStarted;
    public bool isFly;

    /// <summary>
    /// Heavy drag and zero gravity make the body hover; its vertical speed then comes from flySpeed
    /// through ySpeed in LateUpdate.
    /// </summary>
    public void SetFly()
    {
        isFlyStarted = true;
        isFly = true;
        playerConfig.rb.drag = 10;
        playerConfig.rb.gravityScale = 0;
    }

    /// <summary>
    /// Restores zero drag and the arena's gravity. flySpeed keeps its value, but LateUpdate stops
    /// using it once isFly is false.
    /// </summary>
    public void ResetFly()
    {
        isFlyStarted = false;
        isFly = false;
        playerConfig.rb.drag = 0;
        playerConfig.rb.gravityScale = ArenaComponents.instance.arenaConfig.GetGravity();
        SetAnimation("Jump");
    }

    /// <summary>
    /// Handles the jump button. While flight is started, a press sets the upward fly speed from the
    /// active character and starts hovering if the player is not hovering yet.
    /// </summary>
    public void JumpControl()
    {
        //Caso ele não esteja com o fly ativado ele pula
        if (!isFlyStarted)
        {
            Jump();
        }
        else //caso esteja ativado ele reseta o timer dele
        {
            SetAnimation("Jump");
            flySpeed = (multiplayer) ? playerConfig.playerComponentes.currentCharacter.flySpeed : playerConfig.character.flySpeed;


            if (!isFly)
            {
                //Caso ele não esteja voando continua voando
                SetFly();
            }
        }
    }

    public bool jumperTimerBool = false;
    public float jumpTimer = 0;

    /// <summary>
    /// Does nothing unless flight has started; otherwise it zeroes the fly speed and ends flight,
    /// so the body falls under gravity again.
    /// </summary>
    public void VerifyResetJump()
    {
        if (!isFlyStarted)
        {
            return;
        }

        print("Chamado");
        flySpeed = 0;
        ResetFly();
    }

    [Header("Jump Count")]
    public int jumpCount;
    /// <summary>
    /// Tries three things in order: a ground jump, an extra air jump allowed by CanJump(jumpCount),
    /// then flight, which needs the room to allow flying and at least 0.5 ki. With jumpExtra 1: a
    /// ground jump moves the count from 0 to 1; an air jump passes CanJump(1) and the count becomes
    /// 2; a third press fails CanJump(2), so flight is tried. Once flight has started, this method
    /// does nothing and JumpControl handles the press.
    /// </summary>
    public virtual void Jump()
    {
        if (!isFlyStarted)
        {
            //Verifica se o player pode pular atravez do PodePular
            if (PodePular)
            {
                playerConfig.rb.velocity = new Vector2(playerConfig.rb.velocity.x, playerConfig.character.jumpSpeedFirst);

                if (!isCombo)
                {
                    SetAnimation("Jump");
                }

                StaticComponents.instance.soundManager.PlaySound(3);
            }
            else if (playerConfig.character.CanJump(jumpCount))
            {
                playerConfig.rb.velocity = new Vector2(playerConfig.rb.velocity.x, playerConfig.character.jumpSpeedSecond);


                if (!isCombo)
                {
                    SetAnimation("Double Jump");
                }

                StaticComponents.instance.soundManager.PlaySound(3);
            }
            else if (!StaticComponents.instance.roomConfig.roomCanFly)
            {
                debug("Nao pode voar na sala");
            }
            else if (energiaAtual >= .5f)
            {
                // SetFly raises isFlyStarted before JumpControl runs, so JumpControl takes its
                // flying branch and sets flySpeed.
                SetFly();
                JumpControl();
            }
            else
            {
                debug("Ki Necessario");
            }
        }

        // Skipped once flight has started, so the count stays where the last jump left it; landing
        // resets it through PodePular.
        if (!isFlyStarted)
        {
            //Adiciona pulos
            jumpCount++;
        }
    }

    public void ResetJump()
    {
        jumpCount = 0;
    }

    public float moveSpeed;

    [SerializeField]
    private float directionX;
    /// <summary>
    /// Horizontal input, applied in FixedUpdate as DirectionX * moveSpeed, with side effects only
    /// on a change. Zero picks Idle on the ground or in flight and Jump in the air, unless a combo,
    /// a special or charging owns the animation. A nonzero value becomes the sprite's x scale, so
    /// -1 mirrors it, and it picks Run or Jump unless a combo is running.
    /// </summary>
    public float DirectionX
    {
        get
        {
            return directionX;
        }

        set
        {
            if (DirectionX != value)
            {
                //Parado
                if (value == 0)
                {
                    debug("Parado");
                    if (!isCombo && !soltandoEspecial && !energizando)
                    {
                        if (PodePular || isFly)
                        {
                            SetAnimation("Idle");
                        }
                        else if (!PodePular)
                        {
                            SetAnimation("Jump");
                        }
                    }
                }
                else if (value != 0)
                {
                    playerConfig.animationObj.localScale = new Vector3(value, 1, 1);


                    if (!isCombo)
                    {
                        if (PodePular || isFly)
                        {
                            SetAnimation("Run");
                        }
                        else if (!PodePular)
                        {
                            SetAnimation("Jump");
                        }
                    }
                }

                directionX = value;
            }
        }
    }

    /// <summary>
    /// Current ki. Specials, ki blasts and flight spend it; Energizando and Energizar(float) add to
    /// it.
    /// </summary>
    private float energiaAtual;
    public bool energizando;

    /// <summary>
    /// True from the start of a special until DestruirEspecial. It keeps DirectionX from replacing
    /// the special's animation with Idle, and it makes LateUpdate keep the body's own vertical
    /// speed.
    /// </summary>
    protected bool soltandoEspecial = false;
    /// <summary>
    /// Raised during a special's wind-up and by Death. It stays raised for a stationary special and
    /// is cleared when the special ends or its run finishes.
    /// </summary>
    protected bool travarControle = false;
    public Transform localEspecial;

    /// <summary>
    /// While true, FixedUpdate moves the body along runDirection instead of DirectionX.
    /// </summary>
    private bool runOnSpecial = false;
    private float runDirection = 0;

    /// <summary>
    /// Specials marked destroyAfterDone are kept here until DestruirEspecial destroys them.
    /// </summary>
    public List<GameObject> especialInstanciado = new List<GameObject>();

    #region Energizar
    /// <summary>
    /// Starts charging, but only on the ground. It shows the charging animation, freezes the body
    /// as kinematic and turns on the aura object. LateUpdate then calls Energizando each frame
    /// until CancelarEnergizar.
    /// </summary>
    public virtual void Energizar()
    {
        if (!PodePular)
            return;

        SetAnimation("Energizando");
        energizando = true;
        TravarControles();

        playerConfig.Energizando(true);
    }

    /// <summary>
    /// Adds a fixed amount and clamps at 10; for example, 9 + 3 gives 10.
    /// </summary>
    public void Energizar(float value)
    {
        energiaAtual += value;

        //Gerenciador de energia
        if (energiaAtual > 10)
        {
            energiaAtual = 10;
        }

        ArenaComponents.instance.hud.AtualizarKI(energiaAtual);
    }

    [SerializeField]
    private float STAtual;
    [SerializeField]
    private bool travarTransformacao;
    /// <summary>
    /// Runs once per frame while charging. The ST gauge grows at STRate per second only while
    /// transformation is unlocked, the gauge is at most 10 and more transformations are allowed; at
    /// 10 it shows the transform button. Ki grows at energyRate per second (totalKi in multiplayer)
    /// while it is at most 10.2. The check comes before the add, so the last frame can leave ki a
    /// little above that limit.
    /// </summary>
    private void Energizando()
    {
        if (!travarTransformacao && (STAtual <= 10) && (transformacaoAtual < StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterTransformations))
        {
            if (!multiplayer)
            {
                STAtual += playerConfig.character.STRate * Time.deltaTime;
            }
            else
            {
                STAtual += playerConfig.playerComponentes.currentCharacter.STRate * Time.deltaTime;
            }

            if (STAtual >= 10)
            {
                ArenaComponents.instance.hud.AtivarBotaoTransformar(true);
            }
        }

        if (energiaAtual <= 10.2f)
        {
            if (!multiplayer)
            {
                energiaAtual += playerConfig.character.energyRate * Time.deltaTime;
            }
            else
            {
                energiaAtual += (playerConfig.playerComponentes.attributesTotal.totalKi * Time.deltaTime);
            }
        }

        ArenaComponents.instance.hud.AtualizarKIeST(STAtual, energiaAtual);
    }

    /// <summary>
    /// Reverses Energizar: it clears the flag, hides the aura, shows Idle and releases the
    /// kinematic lock.
    /// </summary>
    public virtual void CancelarEnergizar()
    {
        energizando = false;
        playerConfig.Energizando(false);

        SetAnimation("Idle");

        ResetarComandos();
    }
    #endregion

    #region Especiais
    /// <summary>
    /// A lighter path than Especial(3). It has no cooldown, grounding check, control lock or
    /// animation. It spends the ki at once, fires after 0.1 s, and in multiplayer tells the other
    /// clients through rpcs.
    /// </summary>
    public void KiBlast()
    {
        EspecialPlayerConfig especialConfig;

        if (!multiplayer)
        {
            especialConfig = playerConfig.character.kiBlast;
        }
        else
        {
            especialConfig = playerConfig.playerComponentes.currentCharacter.kiBlast;
        }

        //Verifica se o player pode soltar o especial
        if (!PodeUsarEspecial(especialConfig))
        {
            debug("mana insuficiente");
            return;
        }

        //reduz a quantidade de mana
        energiaAtual -= especialConfig.ki;
        ArenaComponents.instance.hud.AtualizarKI(energiaAtual);

        StartCoroutine(kiTime(especialConfig));

        if (multiplayer)
        {
            playerConfig.playerComponentes.rpcs.SoltarKI();
        }
    }

    IEnumerator kiTime(EspecialPlayerConfig especialConfig)
    {
        yield return new WaitForSeconds(.1f);

        // A player who died during the wait (Death disables this component) fires nothing.
        if (!enabled)
            yield break;

        SoltarEspecial(especialConfig);
    }

    /// <summary>
    /// Checks only ki: a cost of 3 fails with 2.5 ki and passes with 3.
    /// </summary>
    public bool PodeUsarEspecial(EspecialPlayerConfig especialConfig)
    {
        return energiaAtual >= especialConfig.ki;
    }

    //Chamado pelos botoes da UI
    public void Especial(int especialID)
    {
        // Checks run in this order: cooldown (skipped for the ki blast, ID 3), grounding if the
        // special needs it, then ki. Ki is spent only after all three pass. The body is then
        // locked, the "Especial N" animation is shown, and especialTime fires the special after
        // its wind-up.
        EspecialPlayerConfig especialConfig;

        //Caso seja uma kiblast
        if (especialID == 3)
        {
            if (!multiplayer)
            {
                especialConfig = playerConfig.character.kiBlast;
            }
            else
            {
                especialConfig = playerConfig.playerComponentes.currentCharacter.kiBlast;
            }
        }
        else //caso seja um especial
        {
            if (!multiplayer)
            {
                especialConfig = playerConfig.character.GetEspecial(especialID);
            }
            else
            {
                especialConfig = playerConfig.playerComponentes.currentCharacter.GetEspecial(especialID);
            }

            //Verifica se o player pode auxilizar
            if (!playerConfig.playerEspecial.PodeEspecial())
            {
                print("Delay Especial");
                return;
            }
        }

        //Verifica se está com grounded
        if (especialConfig.especial.especialGrounded && !PodePular)
        {
            debug("Precisa estar no chao");
            return;
        }

        //Verifica se o player pode soltar o especial
        if (!PodeUsarEspecial(especialConfig))
        {
            debug("mana insuficiente");
            return;
        }

        //reduz a quantidade de mana
        energiaAtual -= especialConfig.ki;

        ArenaComponents.instance.hud.AtualizarKI(energiaAtual);

        playerConfig.playerEspecial.Especial();
        TravarControles();


        SetAnimation("Especial " + especialID);

        soltandoEspecial = true;

        // Started by name, with the config as its single argument.
        StartCoroutine("especialTime", especialConfig);

        if(especialID == 3)
        {
            StaticComponents.instance.soundManager.PlayKiBlastSound();
        }
    }

    /// <summary>
    /// travarControle stays raised through the wind-up; SoltarEspecial decides when to release it.
    /// </summary>
    IEnumerator especialTime(EspecialPlayerConfig especial)
    {
        travarControle = true;

        yield return new WaitForSeconds(especial.especialTime);

        // A player who died during the wind-up (Death disables this component) fires nothing.
        if (!enabled)
            yield break;

        SoltarEspecial(especial);
    }

    /// <summary>
    /// The spawn point mirrors especialPos.x by facing: a player at x 2 with especialPos (1.5, 0.5)
    /// facing -1 spawns at x 0.5, y + 0.5. Objects marked destroyAfterDone are tracked in
    /// especialInstanciado. Plain projectiles are told to finish on their own, and the player is
    /// restored at once. Run-on specials spawn nothing yet; they free the body and start
    /// ResetRunOnSpecial.
    /// </summary>
    public void SoltarEspecial(EspecialPlayerConfig especial)
    {
        //Player anda com o especial
        Vector2 especialPos = new Vector2(transform.position.x + especial.especialPos.x * playerConfig.animationObj.localScale.x, transform.position.y + especial.especialPos.y);

        if (!especial.especial.runOnSpecial)
        {
            //Instancia o objeto com as propriedades de controller
            GameObject instancia =
           Instantiate(
               especial.especial.especialObj,
               especialPos,
               transform.rotation);


            //Referencia da instancia
            EspecialReference instanciaRef = instancia.GetComponent<EspecialReference>();

            //Configurar a instancia
            if (multiplayer)
            {
                // Multiplayer passes the network owner id and the selected color; the
                // single-player call below passes 0 for both.
                instanciaRef.SetEspecialConfig(
                false,
                playerConfig.animationObj.localScale.x,
                especial.especial.especialSpeed,
                transform.name,
                playerConfig.character,
                playerConfig.playerComponentes.ownerID,
                StaticComponents.instance.others.GetEspecialTeam(gameObject.layer),
                especial.especial.isKiBlast,
                StaticComponents.instance.playerAttributes.PlayerProperties.attributesAdicional.adicionalKiBlast >= 1,
                playerConfig.playerCallback,
                especial.especial.destroyAfterDone,
                playerConfig.playerComponentes.playerProperties.selectedColorID,
                especial.especial.runOnSpecial,
                especial.especial.timeToDestroy,
                especial.especial.especialParado,
                especial.especial.especialTime
                );
            }
            else
            {
                instanciaRef.SetEspecialConfig(
                false,
                playerConfig.animationObj.localScale.x,
                especial.especial.especialSpeed,
                transform.name,
                playerConfig.character,
                0,
                StaticComponents.instance.others.GetEspecialTeam(gameObject.layer),
                especial.especial.isKiBlast,
                StaticComponents.instance.playerAttributes.PlayerProperties.attributesAdicional.adicionalKiBlast >= 1,
                playerConfig.playerCallback,
                especial.especial.destroyAfterDone,
                0,
                especial.especial.runOnSpecial,
                especial.especial.timeToDestroy,
                especial.especial.especialParado,
                especial.especial.especialTime
                );
            }

            if (especial.especial.destroyAfterDone)
            {
                especialInstanciado.Add(instancia);
            }
            else
            {
                if (!especial.especial.runOnSpecial && !especial.especial.especialParado)
                {
                    instanciaRef.DestroyAfterDone();
                    DestruirEspecial("Idle");
                }
            }
        }
        else
        {
            // A run-on special releases the kinematic lock set by Especial, so FixedUpdate can
            // move the body.
            playerConfig.rb.isKinematic = false;
        }
        // Stationary specials keep controls locked. Run-on specials unlock only when
        // ResetRunOnSpecial finishes after moveTime.
        if (!especial.especial.runOnSpecial && !especial.especial.especialParado)
        {
            travarControle = false;
        }
        else
        {
            if (!especial.especial.especialParado)
            {
                StartCoroutine(ResetRunOnSpecial(especial.especial.moveTime, especial));
            }
        }
    }

    /// <summary>
    /// Runs the player in the facing direction for the given time. It then spawns the special where
    /// the player ended up, through the overload of the same name, and returns to Idle.
    /// </summary>
    IEnumerator ResetRunOnSpecial(float time, EspecialPlayerConfig especial)
    {
        RunOnEspecial(playerConfig.animationObj.localScale.x);
        yield return new WaitForSeconds(time);

        if (!enabled)
            yield break;

        travarControle = false;
        ResetRunOnSpecial(especial);
        SetAnimation("Idle");
    }

    public void RunOnEspecial(float direction)
    {
        runOnSpecial = true;
        runDirection = direction;
    }

    /// <summary>
    /// Stops the run and spawns the special object. This is the spawn step that SoltarEspecial
    /// skips for run-on specials.
    /// </summary>
    public void ResetRunOnSpecial(EspecialPlayerConfig especial)
    {
        runOnSpecial = false;
        runDirection = 0;

        //Player anda com o especial
        Vector2 especialPos = new Vector2(transform.position.x + especial.especialPos.x * playerConfig.animationObj.localScale.x, transform.position.y + especial.especialPos.y);

        //Instancia o objeto com as propriedades de controller
        GameObject instancia =
       Instantiate(
           especial.especial.especialObj,
           especialPos,
           transform.rotation);


        //Referencia da instancia
        EspecialReference instanciaRef = instancia.GetComponent<EspecialReference>();

        //Configurar a instancia
        if (multiplayer)
        {
            instanciaRef.SetEspecialConfig(
            false,
            playerConfig.animationObj.localScale.x,
            especial.especial.especialSpeed,
            transform.name,
            playerConfig.character,
            playerConfig.playerComponentes.ownerID,
            StaticComponents.instance.others.GetEspecialTeam(gameObject.layer),
            especial.especial.isKiBlast,
            StaticComponents.instance.playerAttributes.PlayerProperties.attributesAdicional.adicionalKiBlast >= 1,
            playerConfig.playerCallback,
            especial.especial.destroyAfterDone,
            playerConfig.playerComponentes.playerProperties.selectedColorID,
            especial.especial.runOnSpecial,
            especial.especial.timeToDestroy,
            especial.especial.especialParado,
            especial.especial.especialTime
            );
        }
        else
        {
            instanciaRef.SetEspecialConfig(
            false,
            playerConfig.animationObj.localScale.x,
            especial.especial.especialSpeed,
            transform.name,
            playerConfig.character,
            0,
            StaticComponents.instance.others.GetEspecialTeam(gameObject.layer),
            especial.especial.isKiBlast,
            StaticComponents.instance.playerAttributes.PlayerProperties.attributesAdicional.adicionalKiBlast >= 1,
            playerConfig.playerCallback,
            especial.especial.destroyAfterDone,
            playerConfig.playerComponentes.playerProperties.selectedColorID,
            especial.especial.runOnSpecial,
            especial.especial.timeToDestroy,
            especial.especial.especialParado,
            especial.especial.especialTime
            );
        }
    }

    /// <summary>
    /// Walks the list from the end, so each RemoveAt only shifts entries already handled; with 3
    /// items it removes indexes 2, 1 and 0. It then clears the special flags, picks the next
    /// animation (Jump if airborne) and releases the body.
    /// </summary>
    public void DestruirEspecial(string nextAnimation)
    {
        for (int i = especialInstanciado.Count; i > 0; i--)
        {
            Destroy(especialInstanciado[i - 1].gameObject);
            especialInstanciado.RemoveAt(i - 1);
        }
        print("Chamado");
        soltandoEspecial = false;
        travarControle = false;

        ResetarAnimacaoEspecial(nextAnimation);
        playerConfig.rb.isKinematic = false;
    }

    public void ResetarAnimacaoEspecial(string nextAnimation)
    {
        if (!PodePular)
        {
            SetAnimation("Jump");
        }
        else
        {
            SetAnimation(nextAnimation);
        }
    }
    #endregion Especiais

    #region Transformacao
    /// <summary>
    /// The number of transformation steps above the base form, compared against the selected
    /// character's allowed count.
    /// </summary>
    public int transformacaoAtual;
    /// <summary>
    /// Once raised by VerificarLimitesDeTransformacao, every later Transformar repeats the limit
    /// check.
    /// </summary>
    private bool verificarLimites;

    /// <summary>
    /// With 2 allowed transformations, calls at level 0 and 1 transform, and a call at level 2 is
    /// refused.
    /// </summary>
    public void TentarTransformar()
    {
        if(transformacaoAtual < StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterTransformations)
        {
            Transformar();
        }
        else
        {
            debug("Limite de transformacao");
        }
    }

    /// <summary>
    /// Steps one form forward. Clearing Action lets the next animation name pass the setter's
    /// change check under the new animator. Speed is read again from the new form, the ST gauge
    /// restarts at 0, and the undo button is shown.
    /// </summary>
    public virtual void Transformar()
    {
        if (travarTransformacao)
        {
            debug("Block Transformacao");
            return;
        }

        transformacaoAtual++;
        Action = string.Empty;

        if (multiplayer)
        {
            playerConfig.playerComponentes.rpcs.Transformar();
            moveSpeed = playerConfig.playerComponentes.currentCharacter.moveSpeed;
        }
        else
        {
            playerConfig.UpdateCharacter();
            moveSpeed = playerConfig.character.moveSpeed;
        }

        ArenaComponents.instance.hud.AtivarBotaoDestransformar(true);
        ArenaComponents.instance.hud.AtivarBotaoTransformar(false);
        STAtual = 0;

        ArenaComponents.instance.hud.AtualizarST(STAtual);

        if (verificarLimites)
        {
            VerificarLimitesDeTransformacao();
        }
    }

    /// <summary>
    /// Steps one form back, mirroring Transformar. It also unlocks transformation and keeps the
    /// undo button visible only while a level above zero remains.
    /// </summary>
    public void Destransformar()
    {
        transformacaoAtual--;
        Action = string.Empty;

        if (multiplayer)
        {
            playerConfig.playerComponentes.rpcs.Destransformar();
            moveSpeed = playerConfig.playerComponentes.currentCharacter.moveSpeed;
        }
        else
        {
            playerConfig.DestransformarCharacter();
            moveSpeed = playerConfig.character.moveSpeed;
        }

        travarTransformacao = false;
        ArenaComponents.instance.hud.AtivarBotaoDestransformar(transformacaoAtual > 0);

        STAtual = 0;

        ArenaComponents.instance.hud.AtualizarST(STAtual);
    }

    /// <summary>
    /// Shows the aura with its Transformar trigger for 0.35 s, then hides it.
    /// </summary>
    private void TransformarAnim()
    {
        StartCoroutine(transformarAnim());
    }

    IEnumerator transformarAnim()
    {
        playerConfig.TransformarAura();
        yield return new WaitForSeconds(.35f);
        playerConfig.ResetAura();
    }

    /// <summary>
    /// Below the limit, this locks further transformation unless the current character's next form
    /// is flagged modoIniciante. It also sets verificarLimites so the check repeats after each
    /// Transformar. At the limit it changes nothing.
    /// </summary>
    public void VerificarLimitesDeTransformacao()
    {
        if(transformacaoAtual < StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterTransformations)
        {
            //Caso seja igual a zero pode lutar normalmente, caso nao seja,n ao pode
            //True trava a transformacao
            //False destrava a transformacao
            travarTransformacao = !playerConfig.playerComponentes.currentCharacter.characterTransformacao.modoIniciante;

            verificarLimites = true; //Verifica o limite de transformacoes
        }
        else
        {
            print("Nao precisa verificar");
        }
    }
    #endregion Transformacao

    #region Controles Automaticos 
    public int comboIndex;

    /// <summary>
    /// A press starts a combo if none is running. During a combo it is buffered only once
    /// comboTimer has dropped to half of comboMax or less. With comboMax 0.5, a press in the first
    /// 0.25 s of a hit is dropped, and a later press queues the next hit.
    /// </summary>
    public virtual void Combo()
    {
        if (!isCombo)
        {
            ComboSequence();
        }
        else if (comboTimer <= comboMax / 2f)
        {
            comboSequence = true;
        }
    }

    /// <summary>
    /// Each hit slows movement to comboSpeed and advances comboIndex. Indexes 1 and 2 play Combo 1
    /// and Combo 2 with sound 1. Reaching 3 wraps the index to 1 and plays Combo 1 with sound 2, so
    /// the animations run 1, 2, 1, 2 while presses keep coming.
    /// </summary>
    public void ComboSequence()
    {
        if (!multiplayer)
        {
            moveSpeed = playerConfig.character.comboSpeed;
        }
        else if (multiplayer)
        {
            moveSpeed = playerConfig.playerComponentes.currentCharacter.comboSpeed;
        }

        comboIndex++;

        if (comboIndex < 3)
        {
            ResetarSequencia(false);
            StaticComponents.instance.soundManager.PlaySound(1);
        }
        else
        {
            ResetarSequencia(true);
            StaticComponents.instance.soundManager.PlaySound(2);
        }
    }

    public bool isCombo;
    public bool comboSequence;

    public float comboMax = .5f;
    public float comboTimer = .5f;

    /// <summary>
    /// Called when comboTimer runs out: a buffered press chains the next hit; otherwise the combo
    /// ends.
    /// </summary>
    private void VerificarCombo()
    {
        if (comboSequence)
        {
            ComboSequence();

            comboSequence = false;
        }
        else
        {
            ResetCombo();
        }
    }

    /// <summary>
    /// Restarts the hit timer. While charging, the combo animation is skipped, but isCombo is still
    /// set.
    /// </summary>
    private void ResetarSequencia(bool resetIndex)
    {
        if (resetIndex)
        {
            comboIndex = 1;
        }

        comboTimer = comboMax;

        if (!energizando)
        {
            SetAnimation("Combo " + comboIndex);
        }

        isCombo = true;
    }

    /// <summary>
    /// Restores normal speed and sets the index to 0. It then shows Idle when both speeds round to
    /// zero, Jump when the vertical speed does not, and Run otherwise.
    /// </summary>
    private void ResetCombo()
    {
        if (!multiplayer)
        {
            moveSpeed = playerConfig.character.moveSpeed;
        }
        else if (multiplayer)
        {
            moveSpeed = playerConfig.playerComponentes.currentCharacter.moveSpeed;
        }


        comboIndex = 0;

        if (!energizando)
        {
            if (playerConfig.IsVelocityX() && playerConfig.IsVelocityY())
            {
                SetAnimation("Idle");
            }
            else if (!playerConfig.IsVelocityY())
            {
                SetAnimation("Jump");
            }
            else
            {
                SetAnimation("Run");
            }
        }
        comboTimer = comboMax;
    }

    /// <summary>
    /// A struct field, so calls such as playerConfig.UpdateCharacter() change this stored value in
    /// place.
    /// </summary>
    public PlayerConfig playerConfig;
    #endregion Controles Automaticos

    #region Death
    /// <summary>
    /// Disabling the component stops LateUpdate and FixedUpdate. Coroutines already running keep
    /// going, which is why they check enabled.
    /// </summary>
    public virtual void Death()
    {
        TravarControles();

        travarControle = true;

        StaticComponents.instance.soundManager.PlaySound(5);

        enabled = false;
    }

    /// <summary>
    /// Setting DirectionX to 0 also updates the animation. The kinematic body then ignores physics
    /// forces until ResetarComandos, DestruirEspecial or a run-on special clears the lock.
    /// </summary>
    public void TravarControles()
    {
        DirectionX = 0;
        playerConfig.rb.isKinematic = true;
        playerConfig.rb.velocity = Vector2.zero;
        playerConfig.ResetRb();
    }

    public void ResetarComandos()
    {
        playerConfig.rb.isKinematic = false;
        DirectionX = 0;
    }
    #endregion

    /// <summary>
    /// Vertical speed picked in LateUpdate and applied in the next FixedUpdate.
    /// </summary>
    private float ySpeed;

    private void LateUpdate()
    {
        // During a special the body keeps its own vertical speed. In flight it is held at
        // flySpeed. Otherwise the current vertical speed is kept, so gravity and jumps act
        // normally.
        ySpeed =
            (soltandoEspecial) ? playerConfig.rb.velocity.y :
            ((isFly) ? flySpeed :
            playerConfig.rb.velocity.y);

        // jumpTimer counts seconds while jumperTimerBool is set.
        if (jumperTimerBool)
        {
            jumpTimer += Time.deltaTime;
        }

        //Caso esteja voando
        if (isFly)
        {
            //Reduz a energia
            //Para o fly quando a energia terminar
            energiaAtual -= (multiplayer) ?
            playerConfig.playerComponentes.currentCharacter.flyEnergyRate * Time.deltaTime
            : playerConfig.character.flyEnergyRate * Time.deltaTime;

            ArenaComponents.instance.hud.AtualizarKI((energiaAtual));
            // With flyEnergyRate 1 and 4 ki, flight ends after about 4 s. Ki is then set back to
            // 0, because the last frame can drain it below zero.
            if (energiaAtual <= 0f)
            {
                ResetFly();

                energiaAtual = 0;
            }
        }


        //Reseta o combo
        if (isCombo)
        {
            // Counts the current hit down. At zero the combo either chains a buffered press or
            // ends.
            comboTimer -= Time.deltaTime;

            if (comboTimer <= 0)
            {
                isCombo = false;
                VerificarCombo();
            }
        }

        //Caso esteja energizando
        if (energizando)
        {
            Energizando();
        }
    }

    /// <summary>
    /// Grounding is sampled first, so the PodePular setter's landing and take-off effects run
    /// before velocity is written. Horizontal speed is DirectionX, or runDirection during a run-on
    /// special, times moveSpeed, which ComboSequence lowers to comboSpeed during combos.
    /// </summary>
    private void FixedUpdate()
    {
        PodePular = grounded;

        if (!runOnSpecial)
        {
            playerConfig.rb.velocity = new Vector2(DirectionX * moveSpeed, ySpeed);
        }
        else
        {
            playerConfig.rb.velocity = new Vector2(runDirection * moveSpeed, ySpeed);
        }
    }
}
