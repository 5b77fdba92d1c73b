/// <summary>
/// Enumerations that classify results of refreshing device location and failures of world
/// coordinate detection.
/// </summary>
public enum ERefreshedLocationState
{
    SameAsBeforeRefresh,
    DifferentThanBeforeRefresh
}

public enum EDeviceLocationRefreshError
{
    FailedToDetermineDeviceCoordinates,
    FailedToResolveDeviceLocation
}

public enum EDeviceWorldCoordinateDetectionError
{
    LocationServiceDisabledByUser,
    DetectionTimedOut,
    LocationServiceStoppedOrFailed
}
