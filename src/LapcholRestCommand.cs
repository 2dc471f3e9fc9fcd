/*
 * Base for the app's REST commands. It rewrites URLs to https when settings demand, adds WSSE
 * credentials and a persisted device id header to requests, and routes decoded responses to
 * success or failure. Credentials are static, so one SetUsernameAndPassword call applies to all
 * later commands.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LapcholRestCommand : RestCommand
{

    private static string _USERNAME;
    private static string _SALTED_PASSWORD;
	private static string _DEVICE_UUID_KEY = "X-Device-UUID";

    public LapcholRestCommand(string url, HttpVerb method = HttpVerb.GET, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
	        : base(_GET_SECURE_URL(url), method, resultCallbackIn, errorCallbackIn) { 
	}
	
    public static void SetUsernameAndPassword(string username, string password, string salt)
    {
        _USERNAME = username;
        // Only the salted hash from WSSEUtil is kept, not the plain password.
        _SALTED_PASSWORD = WSSEUtil.HashPassword(password, salt);
    }

	private static string _GET_SECURE_URL(string url)
	{
		if(Singleton<SettingsManager>.Instance.forceHttps)
		{
			return url.Replace("http://", "https://");
		}
		return url;
	}

	override protected void _HandleResult(object data = null)
	{
		// An ErrorVO, whether alone or as the first item of an array, fails with its message;
		// false fails with the value; everything else succeeds.
		if (JsonUtil.IsIObject(data))
		{
			IObject result = JsonUtil.FromJson((Hashtable)data);
			
			if (result is ErrorVO)
			{
				ErrorVO errorVO = (ErrorVO) result;
				_HandleError(errorVO.message);
			}
			else
			{
				_HandleResultParsed (result);
			}
        }
        else if (data is bool)
        {
			if ((bool) data)
			{
				_HandleResultParsed (data);
			}
			else
			{
				_HandleError(data);
			}
        }
		else if(data is ArrayList)
		{
			ArrayList list = (ArrayList) data;

			if(list.Count > 0 && JsonUtil.IsIObject(list[0]))
			{
				IObject result = JsonUtil.FromJson((Hashtable)list[0]);

				if (result is ErrorVO)
				{
					ErrorVO errorVO = (ErrorVO) result;
					_HandleError(errorVO.message);
				}
				else
				{
					ArrayList arrayList = new ArrayList();
					
					// The loop casts each element to Hashtable, though only the first was checked
					// for an object shape.
					foreach(Hashtable obj in list)
					{
						arrayList.Add(JsonUtil.FromJson(obj));
					}
					
					_HandleResultParsed(arrayList);
				}
			}
			else
			{
				_HandleResultParsed(data);
			}
		}
		else
		{
			_HandleResultParsed(data);
		}
	}

	override protected void _ModifyHeaders(Dictionary<string,string> headers)
	{
		base._ModifyHeaders(headers);
        // Auth headers are added only once SetUsernameAndPassword has stored both values; before
        // that, requests go out without them.
        if (!String.IsNullOrEmpty(_USERNAME) && !String.IsNullOrEmpty(_SALTED_PASSWORD)) {
            WsseToken wsseToken = new WsseToken(_USERNAME, _SALTED_PASSWORD);
            headers.Add("Authorization", wsseToken.getAuthorizationHeader());
            headers.Add("X-WSSE", wsseToken.getWsseHeader());
        }

		string uuid;
		// The device id is stored in PlayerPrefs on first use, so the same value is sent on later
		// requests and later runs.
		if(PlayerPrefs.HasKey(_DEVICE_UUID_KEY))
		{
			uuid = PlayerPrefs.GetString(_DEVICE_UUID_KEY);
		}
		else
		{
			uuid = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString(_DEVICE_UUID_KEY, uuid);
			PlayerPrefs.Save();
		}

	    headers.Add(_DEVICE_UUID_KEY, uuid);
	}
	
	/** @private */
	virtual protected void _HandleResultParsed(object result)
	{
		_CommandDone(SUCCESS, result);
	}
	
	/** @private */
	virtual protected new void _HandleError(object error)
	{
		_CommandDone(FAILED, error);
	}
}
