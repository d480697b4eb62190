/*
 * Rotates its object every frame by x, y and z degrees per second.
 */
using UnityEngine;

public class QuayVatPham : MonoBehaviour
{
    public int x;

    public int y;

    public int z;

    private void Start()
    {
    }

    private void Update()
    {
        gameObject.transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
    }
}
