/*
 * Sets an Animator's integer "State" parameter on mouse presses and clicks. While the legacy
 * Animation component plays "stand", dragging spins either the target or this object about its
 * vertical axis.
 */
using System;
using UnityEngine;

public class ModelControl : MonoBehaviour
{
	private Animation animation;

	public float speed = 1f;

	public Transform target;

	private Transform mTrans;

	private bool isDrag;

	private Animator animator;

	private int state;

	public ModelControl()
	{
	}

	private void Start()
	{
		this.mTrans = base.transform;
		this.animator = base.GetComponent<Animator>();
		this.animation = base.GetComponent<Animation>();
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The integer Range excludes its upper bound, so a press sets State to 0 or 1.
			this.state = UnityEngine.Random.Range(0, 2);
			this.animator.SetInteger("State", this.state);
		}
	}

	private void OnClick()
	{
		this.state++;
		if (this.state >= 3)
		{
			this.state = 0;
		}
		this.animator.SetInteger("State", this.state);
	}

	private void OnDrag(Vector2 delta)
	{
		if (this.animation.IsPlaying("stand"))
		{
			// Clears the pending click on this touch so that a drag does not also fire OnClick.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
			if (this.target != null)
			{
				this.target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * this.speed, 0f) * this.target.localRotation;
			}
			else
			{
				this.mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * this.speed, 0f) * this.mTrans.localRotation;
			}
		}
	}
}
