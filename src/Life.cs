/*
 * Tracks a player's health as a fraction of maxLife and scales the life bar to it. It reports the
 * value to the arena HUD and calls PlayerComponents.Death once health runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Life : MonoBehaviour
{
	private bool isDead;

	public Transform lifeBar;

	private float maxLife = 1;
	private float currentLife = 1;
	private float totalLife = 1;

	public void Damage(float value, string killerName, int killerID, int killerColor, bool isEspecial)
	{
		if (isDead)
			return;
		if (currentLife > 0)
		{
			if (!isEspecial)
			{
				// Ordinary damage is a per-second rate scaled by the frame time, while special
				// hits subtract their full value at once.
				currentLife -= (value*Time.deltaTime);
			}
			else if (isEspecial)
			{
				currentLife -= value;
			}
			totalLife = currentLife/maxLife;
			if (totalLife > 0)
			{
				lifeBar.localScale = new Vector3(totalLife, 1, 1);
				ArenaComponents.instance.hud.AtualizarHP (currentLife);
			}
			else
			{
				// isDead stops later calls from reaching Death again.
				isDead = true;
				totalLife = 0;
				lifeBar.localScale = new Vector3(0, 1, 1);
				GetComponent<PlayerComponents> ().Death (killerName, killerID, killerColor);
			}

		}
		else
		{
			isDead = true;
			GetComponent<PlayerComponents> ().Death (killerName, killerID, killerColor);
		}
	}

	public void AdicionarLife()
	{
		// Heals 0.3, capped at 1, so 0.8 becomes 1.
		currentLife += 0.3f;
		if (currentLife >= 1)
		{
			currentLife = 1;
		}
		totalLife = currentLife / maxLife;
		lifeBar.localScale = new Vector3(totalLife, 1, 1);
		ArenaComponents.instance.hud.AtualizarHP (currentLife);
	}

	public void UpdateLife(float value)
	{
		lifeBar.localScale = new Vector3(value/maxLife, 1, 1);
	}

	public float GetLife()
	{
		return totalLife;
	}
}
