using UnityEngine;

/// <summary>
/// Arena camera: follows its own fighter sideways within the map's limit.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    public Camera cameraComponent;
    public Transform target;
    public bool follow;
    public float limit = 4.5f;
    public Vector3 startPos = new Vector3(0, 0, -10);

    public void OwnerIt(Transform player)
    {
        target = player;
        follow = true;
    }

    public void FollowPlayer()
    {
        follow = true;
    }

    public void GoodByeCamera()
    {
        follow = false;
    }

    public void SetCameraLimit(float _limit, Vector3 _startPos, float size)
    {
        limit = _limit;
        startPos = _startPos;
        transform.position = _startPos;
        cameraComponent.orthographicSize = size;
    }

    void LateUpdate()
    {
        if (!follow || target == null)
            return;

        float x = Mathf.Clamp(target.position.x, startPos.x - limit, startPos.x + limit);
        transform.position = new Vector3(x, target.position.y, startPos.z);
    }
}
