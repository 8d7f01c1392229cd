/*
 * Sets up a rotatable focus object from the Play menu's choices. With constrainAxes, the child
 * camera's MouseOrbit is switched to Orbit and the camera is detached. Otherwise the menu's speed
 * is used and its dest counter is raised. Update turns the object from the Vertical and Horizontal
 * axes.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Focus : MonoBehaviour
{
    public int Speed = 10;

    public void Start()
    {
        if (RuntimeServices.ToBool(RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "constrainAxes")))
        {
            RuntimeServices.SetProperty(this.transform.Find("Camera").GetComponent("MouseOrbit"), "Orbit", true);
            // Once detached, the camera no longer follows this object's rotation.
            this.transform.Find("Camera").parent = null;
        }
        else
        {
            // Otherwise rotation speed comes from the menu text field when it holds a whole number,
            // and dest is bumped toward the menu's self-destroy count.
            int speed;
            if (int.TryParse((string)RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "Speed"), out speed))
            {
                this.Speed = speed;
            }
            RuntimeServices.SetProperty(GameObject.Find("Play").GetComponent("Play"), "dest", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "dest"), 1));
        }
    }

    public void Update()
    {
        // Vertical is negated. For example, with Speed 10, Horizontal 1 and a 0.02 s frame, the
        // object turns 0.2 degrees about y.
        this.transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * -this.Speed, Input.GetAxis("Horizontal") * Time.deltaTime * this.Speed, 0);
    }

    public void Main()
    {
    }
}
