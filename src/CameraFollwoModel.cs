/*
 * Keeps the camera at a fixed world-space offset from a target and reapplies that offset every
 * frame. The offset is measured once in Start, and measured again whenever setTarget assigns a new
 * target.
 */
using UnityEngine;

public class CameraFollwoModel : MonoBehaviour
{
	public Transform target;

	private Vector3 position;

	private Vector3 delta;

	public CameraFollwoModel()
	{
	}

	private void Start()
	{
		this.position = base.transform.localPosition;
		if (this.target)
		{
			this.delta = this.target.position - base.transform.position;
		}
	}

	public void setTarget(Transform target)
	{
		this.target = target;
		// The camera is reset to a fixed local pose before the offset is measured, so every new
		// target gets the same distance and tilt.
		base.transform.localPosition = new Vector3(0f, 0f, -3.593668f);
		base.transform.localEulerAngles = new Vector3(20.15945f, 0f, 0f);
		this.delta = this.target.position - base.transform.position;
		base.transform.position = target.position - this.delta;
	}

	private void Update()
	{
		if (this.target)
		{
			base.transform.position = this.target.position - this.delta;
		}
	}
}
