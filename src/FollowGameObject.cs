/*
 * Each frame, and once more as soon as To is assigned, copies the target's world position onto
 * this object; when locky is set it also takes the target's Y rotation turned 180 degrees.
 */
using UnityEngine;

public class FollowGameObject : MonoBehaviour {
    private Transform to;
    public bool locky = false;
    
    public Transform To
    {
        set
        {
            to = value;
            Update();
        }
    }
    void Update()
    {
        if (transform && to)
        {
            this.transform.position = to.position;
            if (locky)
            {
                this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, to.eulerAngles.y + 180, transform.eulerAngles.z);
            }
        }
    }
}
