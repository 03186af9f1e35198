/*
 * Turns a trigger collider into a rail the player can slide along. Entering hands this transform,
 * RailWidth and RightSideOnly to the player's PlayerScript, and leaving ends the slide. In the
 * CustomMap level the rail also gets a kinematic rigidbody and destroys itself when a non-player
 * collider from another hierarchy enters it.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class SlideObjScript : MonoBehaviour
{
    public float RailWidth;
    public bool RightSideOnly;

    public SlideObjScript()
    {
        RailWidth = 0.2f;
    }

    public virtual void Start()
    {
        if (Application.loadedLevelName.Equals("CustomMap"))
        {
            // Kinematic keeps physics from moving the rail.
            Rigidbody rigidbody = (Rigidbody) gameObject.AddComponent(typeof(Rigidbody));
            rigidbody.isKinematic = true;
        }

        return;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // The player is looked up on the collider's root, so a hit on any child collider counts.
        if ((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript)))
            ((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript))).Slide(transform, RailWidth,
                RightSideOnly);
        else if (col.transform.root != transform.root && Application.loadedLevelName.Equals("CustomMap"))
            Destroy(gameObject);

        return;
    }

    public virtual void OnTriggerExit(Collider col)
    {
        if ((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript)))
            ((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript))).StopSlide(transform);

        return;
    }

    public virtual void Main()
    {
        return;
    }
}
