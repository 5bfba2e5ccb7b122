using UnityEngine;

/// <summary>
/// Scenery that turns see-through while a fighter is behind it.
/// </summary>
public class AlphaObject : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public float alpha = 0.5f;

    public void SetAlpha()
    {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
    }

    public void ResetaAlpha()
    {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);
    }
}
