/*
 * Places an on-screen joystick under a given parent and turns its stick offset into the local
 * player's movement direction every frame. A press on the range area moves the stick's parent to
 * the touch point and forwards the press and any drags to NGUIJoystick. Releasing puts the parent
 * back at the position saved in Init. Opening needs OpenView(parent, pos), which stores the target
 * so HandleAfterOpenView can reparent and place the view.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Joystick
{
	internal class JoystickView : BaseView<JoystickView>
	{
		private Button btnRange;

		private Button btnJoystick;

		private NGUIJoystick joystick;

		private Vector3 lastPos;

		private Transform tfParent;

		private Transform parent;

		private Vector3 pos;

		public override string url
		{
			get
			{
				return "UI/Joystick/Joystick.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool waiting
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			btnRange = FindInChild<Button>("range");
			joystick = FindChild("joystick/button").AddMissingComponent<NGUIJoystick>();
			btnJoystick = FindInChild<Button>("joystick/button");
			tfParent = joystick.transform.parent;
			// Resting spot of the stick's parent, which onRangeClick restores on release.
			lastPos = tfParent.localPosition;
			btnRange.onPress = onRangeClick;
			btnRange.onDrag = onRangeDrag;
		}

		public override void Update()
		{
			if (AppMap.Instance.me == null)
			{
				return;
			}
			Vector2 position = joystick.position;
			MeControler meControler = AppMap.Instance.me.Controller as MeControler;
			if (meControler != null)
			{
				// Any non-zero axis counts as input. A centred stick or no press sets MoveDirAngle
				// to zero so the player stops.
				if (NGUIJoystick.IsPressed && (position.x > 0f || position.y > 0f || position.x < 0f || position.y < 0f))
				{
					meControler.MoveDirAngle = position;
				}
				else
				{
					meControler.MoveDirAngle = Vector2.zero;
				}
			}
		}

		public void SetRangeActive(bool value)
		{
			btnRange.SetActive(value);
		}

		private void onRangeClick(GameObject obj, bool state)
		{
			if (state && UICamera.currentTouch != null)
			{
				Vector3 position = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0f);
				// Converts the touch from screen to world through the UI camera, then into this
				// view's local space, so the stick's parent lands right under the finger.
				position = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(position);
				position = gameObject.transform.InverseTransformPoint(position);
				tfParent.localPosition = position;
				joystick.OnPress(true);
				btnJoystick.SetHighLightState(true);
			}
			else
			{
				// The release path also runs when there is no current touch, which resets the
				// stick and its highlight.
				joystick.OnPress(false);
				tfParent.localPosition = lastPos;
				btnJoystick.SetHighLightState(false);
			}
		}

		private void onRangeDrag(GameObject obj, Vector2 distance)
		{
			joystick.OnDrag(distance);
		}

		/// <summary>
		/// The parameterless call does nothing here, so the view opens only through the overload
		/// that supplies parent and position.
		/// </summary>
		public override void OpenView()
		{
		}

		public void OpenView(Transform parent, Vector3 pos)
		{
			this.parent = parent;
			// Stored before opening because HandleAfterOpenView reads both fields to reparent and
			// place the view.
			this.pos = pos;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			gameObject.transform.parent = parent;
			gameObject.transform.localPosition = pos;
		}
	}
}
