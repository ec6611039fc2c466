using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour
{
    public Transform target;

    public float height = 1f;

    private void Update()
    {
        // Height is a fixed offset above the target; for example, target y 2 with height 1.5 gives
        // y 3.5.
        transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z);
    }
}
