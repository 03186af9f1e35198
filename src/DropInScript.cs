using System;

[System.Serializable]
public class DropInScript : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(UnityEngine.Collider col)
	{
		UnityEngine.Debug.Log("Collided");
		UnityEngine.Transform trans = col.transform.root;
		// Aims the root of the object that entered at a point 10 units straight below it, tipping
		// it over with its top towards world forward.
		trans.LookAt((trans.position + (UnityEngine.Vector3.up * -10f)), (UnityEngine.Vector3.forward * 10f));
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
