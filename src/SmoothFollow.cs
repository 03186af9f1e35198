/*
 * Third-person camera that, each LateUpdate, eases its yaw and height toward a target, then sits
 * distance units behind it and looks at it. Start disables it in favour of a FirstPersonCamera on
 * the same object when the build index is above zero and the FirstPersonCameraEnabled preference
 * is positive. Freeze or a missing target leaves the camera where it is.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.SceneManagement;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[Serializable]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public bool Freeze;

    public SmoothFollow()
    {
        distance = 10f;
        height = 5f;
        heightDamping = 2f;
        rotationDamping = 3f;
    }

    public virtual void Start()
    {
        if ((SceneManager.GetActiveScene().buildIndex > 0) && (PlayerPrefs.GetInt("FirstPersonCameraEnabled") > 0))
        {
            ((FirstPersonCamera) transform.GetComponent(typeof(FirstPersonCamera))).enabled = true;
            enabled = false;
        }

        return;
    }

    public virtual void LateUpdate()
    {
        if (Freeze)
            return;

        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Damping times deltaTime is the lerp fraction: with rotationDamping 3 at 60 fps, the
        // camera closes about 5% of the yaw gap per frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
        transform.position = target.position;
        // The offset follows the smoothed yaw, not the target's, so the camera swings behind it
        // gradually.
        transform.position = transform.position - (currentRotation * Vector3.forward * distance);
        Vector3 position = transform.position;
        position.y = currentHeight;
        transform.position = position;
        transform.LookAt(target);

        return;
    }

    public virtual void Main()
    {
        return;
    }
}
