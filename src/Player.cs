/*
 * Drives a locally controlled fighter on top of Controller. Unity physics callbacks turn contacts
 * into death, teleport, camera, fade, damage and pickup effects. Update (keyboard) and
 * AndroidKeyboard (string codes) turn input into Controller actions. Both input paths share the
 * inherited flags travarControle, soltandoEspecial, energizando and isCombo, which decide what
 * input is accepted, and both write DirectionX. Melee damage takes two steps: OnTriggerEnter2D
 * caches the attacker from a ProxyDamage contact, and OnTriggerStay2D applies damage from that
 * cache while the contact lasts.
 */
using UnityEngine;

public class Player : Controller
{    
    /// <summary>
    /// Assigned in Start, so it is null until the first Player starts and then refers to the most
    /// recently started one.
    /// </summary>
    public static Player instance;
    /// <summary>
    /// Attacker details from the latest ProxyEspecial or ProxyDamage contact; both trigger branches
    /// overwrite them.
    /// </summary>
    private string damageOwner = string.Empty;
    private int damageID;
    private int damageOwnerColor;
    /// <summary>
    /// Set only on a ProxyDamage enter and never cleared, so it keeps the last attacker after the
    /// contact ends.
    /// </summary>
    private PlayerComponents enemyAcess;
    /// <summary>
    /// Set by the Right/Left codes and cleared by their ALT codes in AndroidKeyboard; the keyboard
    /// path in Update does not touch them.
    /// </summary>
    public bool right;
    public bool left;

    void Start()
    {
        ArenaComponents.instance.playerCamera.OwnerIt(transform);
        instance = this;
    }
    void OnCollisionEnter2D(Collision2D hit)
    {
        // Unity sends collision events to disabled MonoBehaviours, so this guard keeps a disabled
        // player from dying or teleporting.
        if (!enabled)
            return;

        if(hit.gameObject.layer == 9)
        {
            Death();
            // In multiplayer the death is also reported to playerComponentes, with -1 where the
            // damage calls pass an owner ID, plus the saved color.
            if(multiplayer)
            {
                playerConfig.playerComponentes.Death(transform.name,-1,StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID);
            }
        }
        if(hit.gameObject.layer == 14)
        {
            // Only the position is set; the shown code leaves velocity as it is.
            transform.position = new Vector2(-4.61f,9f);
        }
    }
    void OnTriggerEnter2D(Collider2D hit)
    {
        // Handled before the travarControle check so the fade still happens while input is locked;
        // OnTriggerExit2D undoes it.
        if (hit.gameObject.layer == 20)
        {
            print("Alpha Claled");
            hit.GetComponent<AlphaObject>().SetAlpha();
        }

        if (travarControle)
            return;

        if (hit.gameObject.layer == 17)
            ArenaComponents.instance.playerCamera.GoodByeCamera();
        
        if(hit.transform.tag == "ProxyEspecial")
        {
            EspecialConfig especialConfig = hit.GetComponent<EspecialConfig>();
            damageOwner = especialConfig.owner;
            damageID = especialConfig.ownerID;
            damageOwnerColor = especialConfig.ownerDamageColor;
            // The first argument is fixed at 0; the attacker's base damage, this fighter's defense
            // and isKiBlast decide the result.
            float damageFinal = Others.CalculeDamage(0, especialConfig.characterOwner.characterDamage, playerConfig.playerComponentes.currentCharacter.characterDefesa, especialConfig.isKiBlast);
            playerConfig.playerComponentes.Damage(damageFinal, damageOwner, damageID, damageOwnerColor, true);
            StaticComponents.instance.others.Explosion(hit.transform.position);
            // Destroying the projectile's root right after the hit means one special deals damage
            // once, and every object under that root goes with it.
            Destroy(hit.transform.root.gameObject);
        }
        if(hit.transform.tag == "ProxyDamage")
        {
            // Only caches the attacker; damage is dealt in OnTriggerStay2D, so it repeats while
            // the overlap lasts.
            damageOwner = hit.transform.root.name;
            damageID = hit.transform.root.GetComponent<PlayerComponents>().ownerID;
            enemyAcess = hit.transform.root.GetComponent<PlayerComponents>();
        }
        if(hit.transform.tag == "Gadget")
        {
            hit.transform.GetComponent<GadgetConfig>().GetGadget(this);
        }
    }
    void OnTriggerStay2D(Collider2D hit)
    {
        if (travarControle)
            return;

        if(hit.transform.tag == "ProxyDamage")
        {
            // Null when no ProxyDamage enter has been cached yet, for example when every such
            // enter came while travarControle was set.
            if (enemyAcess != null)
            {
                // Runs on every stay callback, so total melee damage grows with contact time; the
                // color comes from the cached attacker, not from damageOwnerColor.
                playerConfig.playerComponentes.Damage(Others.CalculeMeleeDamage(enemyAcess.attributesTotal.totalDamage, playerConfig.playerComponentes.attributesTotal.totalDefense), damageOwner, damageID, enemyAcess.playerProperties.selectedColorID, false);
            }
            else
            {
                print("Erro null");
            }
        }
    }
    void OnTriggerExit2D(Collider2D hit)
    {
        // Not gated by travarControle, so the alpha and the camera following are restored even
        // while input is locked.
        if (hit.gameObject.layer == 20)
            hit.GetComponent<AlphaObject>().ResetaAlpha();

        if (hit.gameObject.layer == 17)
            ArenaComponents.instance.playerCamera.FollowPlayer();
    }

    public override void Death()
    {
        base.Death();
    }
    public override void Jump()
    {
        base.Jump();
    }
    public override void Energizar()
    {
        base.Energizar();
    }
    public override void CancelarEnergizar()
    {
        base.CancelarEnergizar();
    }
    public override void Transformar()
    {
        base.Transformar();
    }
    public override void Combo()
    {
        base.Combo();
    }
    /// <summary>
    /// The code path jumps through JumpControl on press and VerifyResetJump on release, while
    /// Update calls Jump() directly.
    /// </summary>
    public void SetJumpTimer()
    {
        JumpControl();
    }
    public void ResetJumpTimer()
    {
        VerifyResetJump();
    }
    public void AndroidKeyboard(string code)
    {
        if (travarControle)
            return;

            // Any code other than "Especial 01" ends a running special, matching the any-key-but-Q
            // rule in Update.
            if(soltandoEspecial && code != "Especial 01")
                DestruirEspecial("Run");

            // Only "ALT-Energizar" is handled while energizando is set; every other code needs it
            // clear.
            if(!soltandoEspecial)
            {
            if (!energizando)
            {
                if (code == "Transformar")
                    Transformar();

                if (code == "Destransformar")
                    Destransformar();

                if (code == "Combo")
                    Combo();

                    if (code == "Jump")
                        SetJumpTimer();

                    if (code == "ALT-Jump")
                        ResetJumpTimer();

                    if (code == "Energizar")
                        Energizar();

                // The ALT codes set DirectionX to 0 whatever the other flag holds: pressing Left
                // while Right is held, then releasing Right, stops the fighter.
                if (code == "Right")
                {
                    right = true;
                    if (energizando) return;
                    if (DirectionX != 1)
                        DirectionX = 1;
                }
                        else if (code == "Left")
                {
                    left = true;
                    if (energizando) return;
                    if (DirectionX != -1)
                        DirectionX = -1;
                }

                if(code == "ALT-Right")
                {
                    right = false;
                    if (energizando) return;
                    DirectionX = 0;
                }

                if(code == "ALT-Left")
                {
                    left = false;
                    if (energizando) return;
                    DirectionX = 0;
                }

                    // Specials are blocked during a combo.
                    if (!isCombo)
                    {
                        if (code == "Especial 01")
                            Especial(1);
                        if (code == "Especial 02")
                            Especial(2);
                        if (code == "Especial 03")
                            Especial(3);
                    }
            }

                if(code == "ALT-Energizar")
                {
                    if (energizando)
                        CancelarEnergizar();
                }
            }
    }
    public void Update()
    {
        if (travarControle)
            return;
        
            if (soltandoEspecial)
            {
                // Q is excluded because it triggers Especial(1), mirroring the "Especial 01"
                // exception in AndroidKeyboard.
                if (Input.anyKeyDown && !Input.GetKeyDown(KeyCode.Q))
                {
                    DestruirEspecial("Run");
                }
            }

            if (!soltandoEspecial)
            {
                if (!energizando)
                {
                    if (Input.GetKeyDown(KeyCode.P))
                        Combo();

                    if (Input.GetKeyDown(KeyCode.Space))
                        Jump();
                    
                    // A wins when both keys are held, because D is only checked in the else
                    // branch.
                    if (Input.GetKey(KeyCode.A))
                    {
                        if (DirectionX != -1)
                            DirectionX = -1;
                    }else
                    if (Input.GetKey(KeyCode.D))
                    {
                        if (DirectionX != 1)
                            DirectionX = 1;
                    }

                    // Releasing one key stops only if the other is up. Trace: D held, A released,
                    // GetKey(A) is already false, so the block above set DirectionX to 1 and this
                    // one leaves it.
                    if(Input.GetKeyUp(KeyCode.A))
                    {
                        if (!Input.GetKey(KeyCode.D))
                            DirectionX = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.D))
                    {
                        if (!Input.GetKey(KeyCode.A))
                            DirectionX = 0;
                    }

                    // O works as hold-to-charge: pressing calls Energizar, and releasing it while
                    // energizando calls CancelarEnergizar.
                    if (Input.GetKeyDown(KeyCode.O))
                        Energizar();

                    if (!isCombo)
                    {
                        if (Input.GetKeyDown(KeyCode.E))
                            Especial(2);
                        if (Input.GetKeyDown(KeyCode.Q))
                            Especial(1);
                        if (Input.GetKeyDown(KeyCode.R))
                            Especial(3);
                    }
                }

                if (energizando)
                {
                    if (Input.GetKeyUp(KeyCode.O))
                        CancelarEnergizar();
                }
            }
    }
}
