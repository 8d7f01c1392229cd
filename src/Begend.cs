/*
 * Makes its object a gravity-free rigidbody, and removes the object when any collider named "Box"
 * stays inside its trigger.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Begend : MonoBehaviour
{
    public Begend()
    {
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.name == "Box")
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public void Main()
    {
        this.gameObject.AddComponent(typeof(Rigidbody));
        this.rigidbody.useGravity = false;
    }
}
