// Replacement of the EasyTween UI plug-in: OpenCloseObjectAnimation opens or closes its target over a
// short game time, then runs the callback for that direction. Nothing is animated on screen.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class EasyTween : MonoBehaviour
{
    /// <summary>The object that opens (is shown) and closes (is hidden).</summary>
    public GameObject target;
    public bool isOpen;
    public float duration = 0.2f;
    public UnityEvent openCallback = new UnityEvent();
    public UnityEvent closeCallback = new UnityEvent();

    public void OpenCloseObjectAnimation()
    {
        // A new toggle replaces one still running (its callback no longer applies).
        StopAllCoroutines();
        isOpen = !isOpen;
        if (isOpen && target != null)
        {
            target.SetActive(true);
        }
        StartCoroutine(Finish(isOpen));
    }

    IEnumerator Finish(bool opening)
    {
        yield return new WaitForSeconds(duration);
        if (!opening && target != null)
        {
            target.SetActive(false);
        }
        if (opening)
        {
            openCallback.Invoke();
        }
        else
        {
            closeCallback.Invoke();
        }
    }
}
