using UnityEngine;

public class RearLookAt : MonoBehaviour {
    public Transform target;

    // Update is called once per frame
    private void Update()
    {
        // Pointing from the target to this object makes the forward axis face away from the
        // target; matching positions give a zero vector.
        Vector3 forwardTarget = transform.localPosition - target.localPosition;
        transform.localRotation = Quaternion.LookRotation(forwardTarget);
    }
}
