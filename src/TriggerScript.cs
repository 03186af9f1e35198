/*
 * Any collider entering this trigger has its root moved and turned to match the SpawnPos object,
 * then that root's PlayerScript.Fall(false) coroutine is started on this component.
 */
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
        Transform spawn = GameObject.Find("SpawnPos").transform;
        col.transform.root.position = spawn.position;
        col.transform.root.rotation = spawn.rotation;
        StartCoroutine(((PlayerScript) col.transform.root.GetComponent(typeof(PlayerScript))).Fall(false));
        return;
    }

    public virtual void Main()
    {
        return;
    }
}
