using UnityEngine;

public class mini_map : MonoBehaviour
{
    public Transform Target;

    /// <summary>
    /// LateUpdate runs after the target has moved this frame, so the minimap camera never trails it
    /// by a frame.
    /// </summary>
    void LateUpdate()
    {
        // Check to see if the miniMaps camera is following a Transform
        if(Target != null)
        {
            // Update the position to be the same as target x, z and set y to 800
            transform.position = new Vector3 (Target.position.x, 800.0f, Target.position.z);
            // Update the y rotation angle to rotate by the target and set x to 90 and z to 0
            transform.eulerAngles = new Vector3(90.0f, Target.eulerAngles.y, 0.0f);
        }
    }
}
