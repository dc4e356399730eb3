using System;


namespace xLab.Common {
	/// <summary>
	/// Takes no arguments, so a handler has to fetch whatever status it shows on its own.
	/// </summary>
	public delegate void Delegate_refreshStatus ();
	/// <summary>
	/// The key picks which status entry to set, and state is the value it takes.
	/// </summary>
	public delegate void Delegate_setstatus (string key, xLab.Enums.StatusState state);

	/// <summary>
	/// Progress values run from just above 0.0 up to 1.0, and ETA and ETR are only useful when
	/// ETAIsAvailable is true, which takes at least two updates. Reset clears that history, so an
	/// ETA is again unavailable until two more updates arrive.
	/// </summary>
	public interface IETACalculator {
		/// <summary>
		/// Reset the calculator to it's uninitialized state. All history of progress updates are cleared.
		/// </summary>
		void Reset();
		/// <summary>
		/// Updates the progress history with a new stamp.
		/// </summary>
		/// <param name="progress">The stamped progress percentage as value greater than 0.0f and less than or equal to 1.0f.</param>
		void Update(float progress);
		/// <summary>
		/// Gets a value indicating whether an ETA can be calculated. ETA can be calculated after 2 progress updates.
		/// </summary>
		bool ETAIsAvailable { get; }
		/// <summary>
		/// Gets the ETA in Datetime format. For 24-hour format use ETA.ToString("HH:mm:ss")
		/// </summary>
		DateTime ETA { get; }
		/// <summary>
		/// Gets the ETR remaining as a TimeSpan.
		/// </summary>
		TimeSpan ETR { get; }
	}

}
