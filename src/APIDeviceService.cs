/*
 * Sends the device id to the server's device endpoint: when the base class starts the request,
 * JSONEncode builds an APIDeviceRequest, lets fillWithInformations fill it, then sets its id to
 * the device id given to the constructor.
 */
using UnityEngine;
using LitJson;
using System;
using SydatiaNewsEngine;

public class APIDeviceService : AbstractService
{
    private string deviceId;
    
    public APIDeviceService(Action _done, Action _error, string deviceId) : base(_done, _error)
    {
        this.deviceId = deviceId;
    }

    public override string GetServerPage()
    {
        return "/api/device";
    }

    public override string JSONEncode()
    {
        APIDeviceRequest deviceRequest = new APIDeviceRequest();
        deviceRequest.fillWithInformations();

        deviceRequest.id = deviceId;

        Debug.Log("call api device with json : " + JsonMapper.ToJson(deviceRequest));

        return JsonMapper.ToJson(deviceRequest);
    }
}
