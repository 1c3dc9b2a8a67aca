/// <summary>
/// Notification permission state. NotDetermined is zero, which is the default value.
/// </summary>
public enum OSNotificationPermission {
	/**
	 * Has not been prompted to accept notification permissions yet.
	 */
	NotDetermined,

	/**
	 * User has explicitly denied notifications permission from being shown
	 */
	Denied,

	/**
	 * User has accepted notifications and the app is able to send them
	 */
	Authorized
}
