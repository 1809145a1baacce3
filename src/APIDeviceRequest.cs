using UnityEngine;
using SydatiaNewsEngine;

/// <summary>
/// The request format for API Device request back end.
/// Contain an id on the device
/// </summary>
public class APIDeviceRequest : ServerRequest {
    public string id;
}
