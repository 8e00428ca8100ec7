/*
 * Makes the object orbit a center found by the centerRotation tag, spinning it about its own axis
 * while easing its distance back toward radius.
 */
using UnityEngine;

public class rotator : MonoBehaviour {

    public Transform center;
    public Vector3 axis = Vector3.back;
    public Vector3 desiredPosition;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;


    GameObject centerObject;

    void Start() {
        centerObject = GameObject.FindWithTag("centerRotation");
        center = centerObject.transform;
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }

   void Update() {
        // This spin is one degree per frame, so at 60 frames per second it is 60 degrees a second,
        // while the orbit below runs at rotationSpeed degrees a second at any frame rate.
        transform.Rotate(Vector3.back);
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
}
