/*
 * Turns the object about its Y axis by moveSpeed degrees per second; at the default of 1 a full
 * turn takes 360 seconds.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {

    [SerializeField]
    private float moveSpeed = 1f;

    void Start() {

    }

    void Update() {
        transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Time.deltaTime * moveSpeed, transform.eulerAngles.z));
    }
}
