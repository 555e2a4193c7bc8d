/*
 * When spawned, adds a sphere collider, freezes the body's rotation, triples its mass and pushes
 * it once along its local up axis, so the push gives a third of the speed it would at the original
 * mass.
 */
using UnityEngine;

public class playerProjectileScript : MonoBehaviour
{

    public SphereCollider sphereCol;
    public Rigidbody rb;
    void Start()
    {
        sphereCol = gameObject.AddComponent<SphereCollider>();
        rb = gameObject.GetComponent<Rigidbody>();

        rb.freezeRotation = true;
        rb.mass *= 3;
        rb.AddForce(transform.up * 100);

    }

    void Update()
    {
    }
}
