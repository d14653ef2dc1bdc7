using System;
namespace AdColony
{
	/// <summary>
	/// Zone type.
	/// </summary>
	public enum AdZoneType {
		AdColonyZoneTypeInterstitial,	// Interstitual
		AdColonyZoneTypeBanner,			// Banner
		AdColonyZoneTypeNative,			// Native
	}

	/// <summary>
	/// Supported orientations.
	/// </summary>
	public enum AdOrientationType {
		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll
	}

	/// <summary>
	/// Public services notification type.
	/// </summary>
	[System.Flags]
	public enum PubServicesNotificationType {
		/// <summary>
		/// Flag values combine with bitwise OR: Toast is 1, Modal is 2, and both together is 3.
		/// </summary>
		None = 0x00000000,
		Toast = 0x00000001 << 0,
		Modal = 0x00000001 << 1,
	}

	/// <summary>
	/// Public services push notification type.
	/// </summary>
	[System.Flags]
	public enum PubServicesPushNotificationType {
		None = 0x00000000,
		Badge = 0x00000001 << 0,
		Sound = 0x00000001 << 1,
		Alert = 0x00000001 << 2,
	}

	public enum PubServicesStatusType {
		Unknown,
		Unavailable,
		Connecting,
		Available,
		Invisible,
		Maintenance,
		Disabled,
		Banned,
	}

	/// <summary>
	/// Ads in-app purchase engagement type.
	/// </summary>
	public enum AdsIAPEngagementType {
		AdColonyIAPEngagementEndCard,
		AdColonyIAPEngagementOverlay,
	}

	public enum AdMetadataGenderType {
		Unknown,
		Male,
		Female
	}

	public enum AdMetadataMaritalStatusType {
		Unknown,
		Single,
		Married
	}

	public enum AdMetadataEducationLevelType {
		Unknown,
		GradeSchool,
		SomeHighSchool,
		HighSchool,
		SomeCollege,
		AssociateDegree,
		BachelorDegree,
		GraduateDegree
	};
}
