/*
 * Holds a fighter's visual and gameplay state, both for the locally controlled player and for
 * proxies that mirror remote players. SetCharacter builds the character from JSON properties and
 * the arena's game type, then applies animator, GUI position, aura, team and summed attributes.
 * UpdateCharacter and DestransformarCharacter follow the character's transformation links and
 * reapply the same visuals. SetAnimation compares each new animation name with the previous one to
 * toggle aura, damage object and specials before handing the name to the AnimationController.
 * Specials are spawned after a delay, placed by facing, tagged, and some are tracked so they can
 * be destroyed when the animation moves away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
public class PlayerComponents : MonoBehaviour {

	public Rigidbody2D rb;
	public CircleCollider2D circleCollider2D;

	/// <summary>
	/// True for objects that mirror a remote player; HUD, move speed and gravity are only touched
	/// when this is false.
	/// </summary>
	public bool isProxy;

	public AnimationController animationController;
	public PlayerCallback playerCallback;

	public RPCS rpcs;
	public Life life;

	/// <summary>
	/// Last animation name received, read by setAuraAnimation to decide whether a proxy is still
	/// energizing.
	/// </summary>
	private string proxyAnimation = string.Empty;
	/// <summary>
	/// Set once a proxy's death has been handled; nothing in this class resets it, so DeathProxy
	/// acts only once per component.
	/// </summary>
	private bool isProxyDeathCalled;

	public PlayerProperties playerProperties;

	public string ownerName;
	public int ownerID;

	public Character currentCharacter;

	public Transform PlayerGUI;


	public AttributesTotal attributesTotal;

	public GameObject auraRaio;
	[Header ("Configuração da aura")]
	public Animator auraAnimator;
	public Animator auraRaioAnimator;
	public SpriteRenderer aura;
	public SpriteRenderer auraAuxiliar;
	public GameObject auraObj;
	public GameObject damageObj;
	public TextMesh[] playerNameText;
	/// <summary>
	/// Specials removed when the player leaves an Especial animation; filled by ExecutarEspecial
	/// and emptied by DestruirEspecial.
	/// </summary>
	public List<GameObject> especiaisInstanciados = new List<GameObject>();
	/// <summary>
	/// Local death: plays the animation, makes the body kinematic, reports to arena and HUD, shows
	/// ads, then moves the object to layer 19, the same layer a proxy reaches in
	/// DeathProxyCallback.
	/// </summary>
	public void Death(string killer, int killerID, int killerColor)
	{
		SetAnimation("Death");
		GetComponent<Controller>().Death();
		rb.isKinematic = true;
		circleCollider2D.enabled = true;
		StartCoroutine(respaw(killer, killerID, killerColor));
		ArenaComponents.instance.arenaConfig.PlayerDeath();
		ArenaComponents.instance.hud.Resetar();


		StaticComponents.instance.propaganda.IsShowBanner(true);
		StaticComponents.instance.propaganda.ShowInterstitialAds();

		this.gameObject.layer = 19;
	}

	/// <summary>
	/// Waits one second before releasing the camera and reporting the death to the server through
	/// Room.
	/// </summary>
	IEnumerator respaw(string killer, int killerID, int killerColor)
	{
		yield return new WaitForSeconds (1f);
		ArenaComponents.instance.playerCamera.GoodByeCamera();
		Room.instance.Death (killer, killerID, killerColor);
	}

	public float GetLife() {
		return life.GetLife();
	}

	public void UpdateLife(float value) {
		life.UpdateLife(value);
	}

	public void Damage(float value, string damageOwner, int ownerID, int killerColor, bool isEspecial) {
		life.Damage (value, damageOwner, ownerID, killerColor, isEspecial);
	}
	#region animation
	public void SetAnimation(string animation)
	{
		// Stored first so setAuraAnimation sees the newest name.
		proxyAnimation = animation;


		// GetAnimation still returns the previous name here because animationController is only
		// updated at the end; the checks below rely on that order to detect leaving a state, e.g.
		// going from Energizando to any other name hides the aura.
		if (animation == "Energizando") {
			ShowAura (true);
		} else if (animation != "Energizando" && GetAnimation () == "Energizando") {
			ShowAura (false);
		}

		if (animation.Contains ("Especial")) {
			// Takes the single character at index 9 as the special's ID, so a name like Especial_2
			// gives 2; a shorter name or a non-digit there makes Substring or int.Parse throw.
			int especialID = int.Parse (animation.Substring (9, 1));
			Especial (especialID);
		} else if (!animation.Contains ("Especial") && GetAnimation ().Contains ("Especial")) {
			// Leaving a special animation destroys the tracked special objects.
			DestruirEspecial ();
		}

		// Death and Combo handling here applies only to proxies; the local player dies through
		// Death instead.
		if (isProxy) {
			if (animation == "Death") {
				DeathProxy ();
			}
			if (animation.Contains ("Combo")) {
				ShowDamage (true);
			} else if (!animation.Contains ("Combo") && GetAnimation ().Contains ("Combo")) {
				ShowDamage (false);
			}
		}


		animationController.SetAnimation(animation);
	}

	void DeathProxy()
	{
		// Death can be set repeatedly; the flag keeps a single delayed layer change.
		if(isProxyDeathCalled)
			return;

		StartCoroutine(deathProxy());
		isProxyDeathCalled = true;
	}

	IEnumerator deathProxy()
	{
		// The layer switch happens 0.25 seconds after the first Death animation.
		yield return new WaitForSeconds (0.25f);
		DeathProxyCallback ();
	}

	void DeathProxyCallback()
	{
		this.gameObject.layer = 19;
	}

	public string GetAnimation()
	{
		return animationController.currentAnimation;
	}

	public Transform GetAnimationObj()
	{
		return animationController.animator.transform;
	}
	#endregion
	public void SetAnimator(RuntimeAnimatorController _animationController)
	{
		animationController.animator.runtimeAnimatorController = _animationController;
	}

	public void SetPlayerProperties(string json)
	{
		// UpdateProperties runs before the selected color ID is used to tint the name.
		playerProperties = JsonConvert.DeserializeObject<PlayerProperties>(json);
		playerProperties.UpdateProperties ();


		PintaNome (StaticComponents.instance.others.GetColor(playerProperties.selectedColorID));
	}

	public void SetCharacter(string _ownerName, int _ownerID, string team, string _playerProperties)
	{

		// Properties must be set first because the character lookup below reads the selected IDs
		// from them.
		SetPlayerProperties (_playerProperties);

		Character character;


		// Game type Deuses picks a god variant built with the saved transformation count; every
		// other type starts from the first character of the selected tree and alternative.
		if(ArenaComponents.instance.arenaConfig.GetGameType() != "Deuses")
			character = StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree [playerProperties.selectedCharacterID].GetFirstCharacter (playerProperties.selectedAlternative);
		else {
			character = StaticComponents.instance.configuracaoLua.gameCharacterList [0].GetCharacterGod (playerProperties.selectedCharacterID, playerProperties.selectedAlternative, playerProperties.selectedCharacterTransformations);
			if(!isProxy)
				GetComponent<Player>().transformacaoAtual = playerProperties.selectedCharacterTransformations;
		}
		// The gameMaster flag decides whether the name gets the GM prefix.
		UpdateName (_ownerName, character.gameMaster);
		if (!isProxy) {
			GetComponent<Player> ().moveSpeed = character.moveSpeed;
			GetComponent<Player> ().playerConfig.character = character;
			ArenaComponents.instance.hud.SetCharacterFace (character.characterFace);
			GetComponent<Rigidbody2D> ().gravityScale = ArenaComponents.instance.arenaConfig.GetGravity();
		}
		
		SetAnimator (character.characterAnimator);
		SetPlayerGUIPos (character.characterGUIPos);
		SetAura (character.auraAuxiliar, character.characterAuraColor, character.characterAuraAuxiliarColor, character.auraClip, character.auraRaioClip);

		// SetTeam runs after the tint from SetPlayerProperties, so in team modes the team color
		// replaces it.
		if(team != "noTeam")
			SetTeam (team);
		currentCharacter = character;
		ownerName = _ownerName;
		ownerID = _ownerID;
		// Runs after currentCharacter is assigned because the attribute sums and aura size read
		// it.
		SetAttributes ();

		if (!isProxy && ArenaComponents.instance.arenaConfig.GetGameType() == "Iniciante") {
			GetComponent<Player> ().VerificarLimitesDeTransformacao();
		}
		
	}

	void SetPlayerGUIPos(Vector3 playerGuiPos)
	{
		this.PlayerGUI.transform.localPosition = playerGuiPos;
	}

	public void UpdateCharacter()
	{
		// A null link means the last stage is reached and nothing changes.
		if (currentCharacter.characterTransformacao == null)
		{
			print ("Limite de transformacoes");
			return;
		}
		currentCharacter = currentCharacter.characterTransformacao;
		SetAnimator (currentCharacter.characterAnimator);
		SetAura (currentCharacter.auraAuxiliar, currentCharacter.characterAuraColor, currentCharacter.characterAuraAuxiliarColor, currentCharacter.auraClip, currentCharacter.auraRaioClip);
		SetPlayerGUIPos (currentCharacter.characterGUIPos);
		SetAuraSize ();
		if (!isProxy) {
			ArenaComponents.instance.hud.SetCharacterFace (currentCharacter.characterFace);
		}
		// Only transforming, not detransforming, plays the aura flash.
		SetAuraAnimation ();
	}

	public void DestransformarCharacter()
	{
		if (currentCharacter.characterDestransformacao == null)
		{
			print ("Destransformacao Null");
			return;
		}
		currentCharacter = currentCharacter.characterDestransformacao;
		SetAnimator (currentCharacter.characterAnimator);
		SetAura (currentCharacter.auraAuxiliar, currentCharacter.characterAuraColor, currentCharacter.characterAuraAuxiliarColor, currentCharacter.auraClip, currentCharacter.auraRaioClip);
		SetPlayerGUIPos (currentCharacter.characterGUIPos);
		SetAuraSize ();
		if (!isProxy) {
			ArenaComponents.instance.hud.SetCharacterFace (currentCharacter.characterFace);
		}
	}

	public void SetAttributes()
	{
		// Each total is the character's base plus the purchased bonus, e.g. base damage 5 with
		// bonus 2 gives 7; the Ki blast total comes from the bonus alone.
		attributesTotal.totalDamage = currentCharacter.characterDamage + playerProperties.attributesAdicional.adicionalDamage;
		attributesTotal.totalDefense = currentCharacter.characterDefesa + playerProperties.attributesAdicional.adicionalDefense;
		attributesTotal.totalKi = currentCharacter.energyRate + playerProperties.attributesAdicional.adicionalKi;
		attributesTotal.totalKiBlastDamage = playerProperties.attributesAdicional.adicionalKiBlast;

		// A damage bonus of at least 2 enables the lightning aura; nothing in this class turns it
		// off again.
		if (playerProperties.attributesAdicional.adicionalDamage >= 2f)
		{
			SetAuraRaio ();
		}

		SetAuraSize ();
	}

	public void SetAuraRaio()
	{
		auraRaio.SetActive (true);
	}

	public void SetAuraSize()
	{
		// Each axis grows by a tenth of the Ki bonus, so a base size of (1,1,1) with bonus 5
		// becomes (1.5,1.5,1.5).
		auraObj.transform.localScale = currentCharacter.characterAuraSize + new Vector3 (playerProperties.attributesAdicional.adicionalKi / 10f, playerProperties.attributesAdicional.adicionalKi / 10f, playerProperties.attributesAdicional.adicionalKi / 10f);
	}
	public void SetAura(bool auraAuxiliarActive, Color auraColor, Color auraAuxiliarColor, AnimatorOverrideController auraClip, AnimatorOverrideController auraRaioClip)
	{
		auraAnimator.runtimeAnimatorController = auraClip;
		auraRaioAnimator.runtimeAnimatorController = auraRaioClip;

		aura.color = auraColor;
		auraAuxiliar.color = auraAuxiliarColor;
		auraAuxiliar.gameObject.SetActive (auraAuxiliarActive);
	}

	public void ShowAura(bool isShow)
	{
		auraObj.SetActive (isShow);
	}

	public void SetAuraAnimation()
	{
		StartCoroutine (setAuraAnimation ());
	}
	/// <summary>
	/// Shows the aura while the Transformar trigger plays, then after 0.3 seconds keeps it only if
	/// the player is still energizing.
	/// </summary>
	IEnumerator setAuraAnimation()
	{
		ShowAura (true);
		auraAnimator.SetTrigger ("Transformar");
		yield return new WaitForSeconds (0.3f);
		print ("jaa");
		// Proxies judge energizing from the last received animation, the local player from the
		// Controller's flag.
		if(isProxy)
		{
			ShowAura (proxyAnimation == "Energizando" ? true : false);
		}else
		{
			ShowAura (GetComponent<Controller> ().energizando);
		}
	}

	public void ShowDamage(bool isShow)
	{
		damageObj.SetActive (isShow);
	}

	#region especial
	public void SoltarKI()
	{
		EspecialPlayerConfig especial = currentCharacter.kiBlast;
		ExecutarEspecial (especial);
	}
	public void Especial(int especialID)
	{
		// ID 3 is the Ki blast; other IDs come from the character's special list.
		EspecialPlayerConfig especial = especialID != 3 ? currentCharacter.GetEspecial (especialID) : currentCharacter.kiBlast;

		// Started by name, which allows stopping it by name and passes a single argument.
		StartCoroutine ("especialTime", especial);
	}

	IEnumerator especialTime(EspecialPlayerConfig especial)
	{
		// The spawn waits for the special's configured time.
		yield return new WaitForSeconds (especial.especialTime);
		ExecutarEspecial (especial);
	}
	void ExecutarEspecial(EspecialPlayerConfig especial)
	{
		// The x offset is multiplied by the animation object's x scale, so flipping that scale
		// mirrors the spawn point to the other side.
		Vector2 especialPos = new Vector2 (transform.position.x + (especial.especialPos.x * this.GetAnimationObj ().localScale.x), transform.position.y + especial.especialPos.y);
		// Run-on specials are not spawned now but after their move time through ResetRunOnSpecial.
		if(!(especial.especial.runOnSpecial))
		{
			GameObject especialObj = Instantiate (especial.especial.especialObj, especialPos, this.transform.rotation);
			EspecialReference especialReference = especialObj.GetComponent<EspecialReference>();
			// The team comes from damageObj's layer, and the Ki blast bonus flag is on when
			// totalKiBlastDamage is at least 1.
			especialReference.SetEspecialConfig (true, this.GetAnimationObj ().localScale.x, especial.especial.especialSpeed, this.transform.name,
				this.currentCharacter, this.ownerID,
				StaticComponents.instance.others.GetEspecialTeam(this.damageObj.layer), especial.especial.isKiBlast, attributesTotal.totalKiBlastDamage >= 1f, this.playerCallback, false, this.playerProperties.selectedColorID,
				especial.especial.runOnSpecial,
				especial.especial.timeToDestroy,
				especial.especial.especialParado,
				especial.especial.especialTime);
			
			// If the first child's name contains Aura the root is tagged; otherwise the first
			// child is tagged, and with no child GetChild throws so the root is tagged instead.
			bool isAura = especialObj.transform.childCount > 0 ? especialObj.transform.GetChild (0).name.Contains ("Aura") : false;

			if (isAura)
			{
				especialObj.tag = "ProxyEspecial";
			}
			else
			{
				try
				{
					especialObj.transform.GetChild (0).transform.tag = "ProxyEspecial";
				}
				catch
				{
					especialObj.tag = "ProxyEspecial";
				}
			}

			// Only specials that destroy after completion or stay in place are tracked for
			// DestruirEspecial.
			if (especial.especial.destroyAfterDone || especial.especial.especialParado)
			{
				especiaisInstanciados.Add (especialObj);
			}
		}
		else
		{
			StartCoroutine (ResetRunOnSpecial (especial.especial.moveTime, especial));
		}

		
	}

	IEnumerator ResetRunOnSpecial(float time, EspecialPlayerConfig especial)
	{
		yield return new WaitForSeconds (time);
		// If the component was disabled during the wait, nothing is spawned.
		if (!(this.enabled))
			yield break;

		ResetRunOnSpecial (especial);
	}
	/// <summary>
	/// Spawns and configures the special like ExecutarEspecial but without tagging or tracking it.
	/// </summary>
	public void ResetRunOnSpecial(EspecialPlayerConfig especial)
	{
		Vector2 especialPos = new Vector2 (transform.position.x + (especial.especialPos.x * this.GetAnimationObj ().localScale.x), transform.position.y + especial.especialPos.y);
		GameObject especialObj = Instantiate (especial.especial.especialObj, especialPos, this.transform.rotation);
		EspecialReference especialReference = especialObj.GetComponent<EspecialReference>();
		especialReference.SetEspecialConfig (true, this.GetAnimationObj ().localScale.x, especial.especial.especialSpeed, this.transform.name,
			this.currentCharacter, this.ownerID,
			StaticComponents.instance.others.GetEspecialTeam(this.damageObj.layer), especial.especial.isKiBlast, attributesTotal.totalKiBlastDamage >= 1f, this.playerCallback, false, this.playerProperties.selectedColorID,
			especial.especial.runOnSpecial,
			especial.especial.timeToDestroy,
			especial.especial.especialParado,
			especial.especial.especialTime);
	}
	void DestruirEspecial()
	{
		// Walks from the end so RemoveAt never shifts an entry not yet visited.
		for (int i = especiaisInstanciados.Count; i > 0; i--) {
			Destroy (especiaisInstanciados [i-1].gameObject);
			especiaisInstanciados.RemoveAt (i - 1);
		}
	}
	#endregion




	public void SetTeam(string team)
	{
		// team 1 and team 2 set matching layers and name colors; any other string only changes the
		// tag.
		if (team == "team 1") {
			if (isProxy) {
				// damageObj's layer is changed only for proxies; ExecutarEspecial reads it to pick
				// a special's team.
				damageObj.layer = 12;
			}
			this.gameObject.layer = 12;
			PintaNome (Color.green);
		} else if (team == "team 2") {
			if (isProxy) {
				damageObj.layer = 13;
			}
			this.gameObject.layer = 13;
			PintaNome (Color.red);
		}
	

		this.transform.tag = team;


	}

	public void UpdateName(string playerName, bool paint)
	{
		// Index 0 gets a plain GM prefix, index 1 a rich-text version with colored prefix and
		// name.
		playerNameText [0].text = paint == true ? "[GM] " + playerName : playerName;
		playerNameText [1].text = paint == true ? "<color=#FFFF4D>[GM]</color><color=#A52AFF>" + playerName + "</color>" : playerName;
	}
	public void PintaNome(Color color)
	{
		// Index 0 always stays black while index 1 takes the given color.
		playerNameText [0].color = Color.black;
		playerNameText [1].color = color;
	}
}
