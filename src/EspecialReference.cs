using System.Collections;
using UnityEngine;

/// <summary>
/// Root of a special's prefab: faces and moves the special and hands its owner to the damaging part.
/// </summary>
public class EspecialReference : MonoBehaviour
{
    public EspecialConfig especialConfig;

    public bool isProxy;
    public float direction = 1;
    public float speed;
    public bool isKiBlast;
    public bool kiBlastUpgrade;
    public bool runOnSpecial;
    public bool especialParado;
    public float timeToDestroy;
    public float especialTime;
    PlayerCallback callback;

    public void SetEspecialConfig(bool _isProxy, float _direction, float _speed, string owner, Character character, int ownerID, int teamLayer, bool _isKiBlast, bool _kiBlastUpgrade, PlayerCallback _callback, bool destroyAfterDone, int colorID, bool _runOnSpecial, float _timeToDestroy, bool _especialParado, float _especialTime)
    {
        isProxy = _isProxy;
        direction = _direction;
        speed = _speed;
        isKiBlast = _isKiBlast;
        kiBlastUpgrade = _kiBlastUpgrade;
        callback = _callback;
        runOnSpecial = _runOnSpecial;
        timeToDestroy = _timeToDestroy;
        especialParado = _especialParado;
        especialTime = _especialTime;

        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * direction, transform.localScale.y, transform.localScale.z);

        especialConfig.owner = owner;
        especialConfig.ownerID = ownerID;
        especialConfig.ownerDamageColor = colorID;
        especialConfig.characterOwner = character;
        especialConfig.isKiBlast = _isKiBlast;
        especialConfig.gameObject.layer = teamLayer;

        // Specials that last (destroyed when done, stationary) and every copy shown for another
        // player end by themselves after timeToDestroy.
        if (isProxy || destroyAfterDone || especialParado)
        {
            StartCoroutine(done());
        }
    }

    /// <summary>
    /// Ends the special after timeToDestroy.
    /// </summary>
    public void DestroyAfterDone()
    {
        Destroy(gameObject, timeToDestroy);
    }

    IEnumerator done()
    {
        yield return new WaitForSeconds(timeToDestroy);
        if (!isProxy && callback != null && callback.controller != null)
        {
            callback.FimDeEspecial();
        }
        Destroy(gameObject);
    }

    void Update()
    {
        if (!especialParado)
        {
            transform.Translate(new Vector3(direction * speed * Time.deltaTime, 0, 0), Space.World);
        }
    }
}
