namespace Branevik.Gui {
	/// <summary>
	/// Configuration datatable for a latitude or longitude control.
	/// </summary>
	public static class LatLongControlConfig {
		/// <summary>
		/// The max latitude value.
		/// </summary>
		public const int MaxLatitude = 90;

		/// <summary>
		/// The min latitude value.
		/// </summary>
		public const int MinLatitude = 0;

		/// <summary>
		/// The max longitude value.
		/// </summary>
		public const int MaxLongitude = 0;

		/// <summary>
		/// The min longitude value.
		/// </summary>
		public const int MinLongitude = -180;
	}
}
