/*
 * On start, makes this object's skinned mesh cast shadows while staying invisible itself.
 */
using UnityEngine;

public class ShadowCasterMode : MonoBehaviour {
    void Start() {
        GetComponent<SkinnedMeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
    }

    void Update() {
    }
}
