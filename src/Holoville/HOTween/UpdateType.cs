namespace Holoville.HOTween
{
	/// <summary>
	/// Lets you choose a custom update method instead of Update.
	/// </summary>
	public enum UpdateType {
		/// <summary>
		/// Default. Normal Unity Update
		/// </summary>
		Update,
		/// <summary>
		/// Normal Unity LateUpdate
		/// </summary>
		LateUpdate,
		/// <summary>
		/// Normal Unity FixedUpdate
		/// </summary>
		FixedUpdate,
		/// <summary>
		/// Update independent from the time scale
		/// </summary>
		TimeScaleIndependentUpdate
	}
}
