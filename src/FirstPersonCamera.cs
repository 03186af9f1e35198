using UnityEngine;

/// <summary>
/// The camera used in place of SmoothFollow when first person is chosen. While enabled it sits at
/// the rider's head: PositionOffsetX along the rider's forward axis (the menu's "Camera Distance",
/// negative is behind), PositionOffsetY along its up axis ("Camera Height"), and it looks one unit
/// ahead with OffsetY along up ("Camera Angle", negative tilts it down).
/// </summary>
[System.Serializable]
public class FirstPersonCamera : MonoBehaviour
{
	public float PositionOffsetX;
	public float PositionOffsetY;
	public float OffsetY;
	private Transform Target;
	private Transform Head;
	private bool NeverLookBack;

	public virtual void OnEnable()
	{
		// On a map SmoothFollow hands over without giving values, so the ones the menu saved are
		// taken; the menu's camera options overwrite them right after enabling.
		PositionOffsetX = PlayerPrefs.GetFloat("CamOffsetX");
		PositionOffsetY = PlayerPrefs.GetFloat("CamOffsetY");
		OffsetY = PlayerPrefs.GetFloat("CamAngle");
		NeverLookBack = PlayerPrefs.GetInt("NeverLookBack") == 1;
	}

	/// <summary>
	/// The head is the first active object under target whose name contains "Head"; without one
	/// the target itself is used.
	/// </summary>
	public virtual void SetCameraTo(Transform target)
	{
		Target = target;
		Head = target;
		foreach (Transform t in target.gameObject.GetComponentsInChildren<Transform>())
		{
			if (t.name.Contains("Head"))
			{
				Head = t;
				break;
			}
		}
	}

	public virtual void LateUpdate()
	{
		if (!Target)
		{
			// In the menu the rider is the customised model, taken as MenuScript.Start takes it; on
			// a map it is the model of the player SmoothFollow was given.
			CustomizationScript customization = GetComponent<CustomizationScript>();
			SmoothFollow follow = (SmoothFollow)GetComponent(typeof(SmoothFollow));
			if (customization)
				SetCameraTo(customization.AllAppearanceGender[0].Face[0].Obj.root);
			else if (follow.target)
				SetCameraTo(((PlayerScript)follow.target.root.GetComponent(typeof(PlayerScript))).Model);
			else
				return;
		}
		// The model turns round when riding backwards; "Never look back" keeps to the root's way.
		Transform dir = Target;
		if (NeverLookBack)
			dir = Target.root;
		transform.position = Head.position + dir.forward * PositionOffsetX + dir.up * PositionOffsetY;
		transform.LookAt(transform.position + dir.forward + dir.up * OffsetY, dir.up);
	}
}
