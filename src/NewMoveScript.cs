/*
 * Moves a Rigidbody with the keyboard axes, using a child "Dir" transform as a frame that points
 * along the velocity. Each Update reads input, aims Dir, checks for ground and turns the material
 * green or red. Only when grounded does it apply the push, the steering and the space-bar jump.
 * IsGrounded also sets Dir's up to the ground normal, so the forces applied afterwards use that
 * tilted frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Events;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

[Serializable]
public class NewMoveScript : MonoBehaviour
{

	public float horinp;

	public float verinp;

	public Transform dir;

	public float power = 100;

	public float turnspeed = 30;

	public bool grounded;

	public LayerMask GroundMask;

	public float jumppower = 100;

	public Material MyMaterial;

	public virtual void Start()
	{
		// Requires a child named "Dir", since every Update and IsGrounded dereference it.
		dir = transform.Find("Dir");
	}

	public virtual void Update()
	{
		horinp = Input.GetAxis("Horizontal");
		verinp = Input.GetAxis("Vertical");
		dir.LookAt(transform.position + GetComponent<Rigidbody>().velocity);
		grounded = IsGrounded();
		if (grounded)
		{
			MyMaterial.color = Color.green;
		}
		else
		{
			MyMaterial.color = Color.red;
		}
		if (!grounded)
		{
			return;
		}
		// Uses the default continuous force mode, scaled by the vertical axis in the range -1 to
		// 1, so pulling back pushes against Dir's forward.
		GetComponent<Rigidbody>().AddForce(dir.forward * power * verinp);
		// Steering changes velocity directly, by turnspeed per second.
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + dir.right * turnspeed * horinp * Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.Space))
		{
			GetComponent<Rigidbody>().AddForce(Vector3.up * jumppower, ForceMode.Impulse);
		}
	}

	public virtual bool IsGrounded()
	{
		RaycastHit raycastHit = default(RaycastHit);
		// Draws only the second probe, along Dir's own down.
		Debug.DrawRay(transform.position, -dir.up * 0.85f);
		bool result;
		// Casts straight down first, then along Dir's down, each reaching 0.85 units and limited
		// to GroundMask. The first hit wins, and its normal becomes Dir's up.
		if (Physics.Raycast(transform.position, -Vector3.up, out raycastHit, 0.85f, GroundMask))
		{
			dir.up = raycastHit.normal;
			result = true;
		}
		else if (Physics.Raycast(transform.position, -dir.up, out raycastHit, 0.85f, GroundMask))
		{
			dir.up = raycastHit.normal;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
