using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class TriggerScript : MonoBehaviour
{
    public TriggerScript()
    {
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // The root of whatever enters is moved to the object named SpawnPos. Its Fall coroutine
        // runs on this trigger.
        Transform transform = GameObject.Find("SpawnPos").transform;
        col.transform.root.position = transform.position;
        col.transform.root.rotation = transform.rotation;
        StartCoroutine(((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript))).Fall(false));
        return;
    }

    public virtual void Main()
    {
        return;
    }
}
