/*
 * Bonus sphere placed at a random integer position inside the board volume, shown with a hover
 * marker. A box entering it either keeps just the sphere without its light or, for spheres named
 * "2L" and "3L", sets the box's letter multiplier and removes the sphere.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Sphere : MonoBehaviour
{

    public GameObject steady;

    private GameObject marker;

    public void OnMouseEnter()
    {
        // The marker reference is kept so the exit handler or OnDestroy can remove that same
        // instance.
        marker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(steady, transform.position, Quaternion.identity);
    }

    public void OnMouseExit()
    {
        UnityEngine.Object.Destroy(marker);
    }

    public void OnDestroy()
    {
        // A sphere removed while hovered gets no exit, so its marker goes with it.
        UnityEngine.Object.Destroy(marker);
    }

    public void Start()
    {
        // The integer Random.Range excludes its upper bound, so each coordinate falls between -7
        // and 6.
        int num = UnityEngine.Random.Range(-7, 7);
        Vector3 vector = this.transform.position;
        vector.x = num;
        this.transform.position = vector;
        num = UnityEngine.Random.Range(-7, 7);
        vector = this.transform.position;
        vector.y = num;
        this.transform.position = vector;
        num = UnityEngine.Random.Range(-7, 7);
        vector = this.transform.position;
        vector.z = num;
        this.transform.position = vector;
        // Trigger events need a rigidbody on one of the colliders; gravity is turned off so the
        // sphere stays where it was placed.
        this.gameObject.AddComponent(typeof(Rigidbody));
        this.rigidbody.useGravity = false;
        RuntimeServices.SetProperty(this.collider, "isTrigger", true);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Touching any object with a point light child, or the Core, removes this sphere.
        if (other.transform.Find("Point light") || other.name == "Core")
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        if (other.name == "Box")
        {
            // The light is gone after the first box; a word bonus sphere stays for later boxes.
            if (this.transform.Find("Point light"))
            {
                UnityEngine.Object.Destroy(this.transform.Find("Point light").gameObject);
            }
            if (this.name == "2L")
            {
                RuntimeServices.SetProperty(other.GetComponent("CubeScript"), "multiplier", 2);
                UnityEngine.Object.Destroy(this.gameObject);
            }
            if (this.name == "3L")
            {
                RuntimeServices.SetProperty(other.GetComponent("CubeScript"), "multiplier", 3);
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }

    public void Main()
	{
	}
}
