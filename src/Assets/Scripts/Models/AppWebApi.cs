/*
 * Static entry point for web API calls through one shared MyApi instance.
 */
using UnityEngine;

public class AppWebApi
{
	protected static MyApi _defaultApi;
	
	public AppWebApi ()
	{
	}
	
	/// <summary>
	/// Creates the shared MyApi on first use and returns that same instance afterwards.
	/// </summary>
	protected static MyApi defaultApi ()
	{
		if (_defaultApi == null) {
			_defaultApi = new MyApi ();
		}
		return _defaultApi;
	}
	
	/// <summary>
	/// Returns null when the call fails or reports no success, otherwise the response.
	/// </summary>
	public static MyApiRespone test ()
	{
		MyApi prov = AppWebApi.defaultApi ();
		MyApiRequest request = new MyApiRequest ();
		request.baseUrl = "http://localhost:8888/cargame/api.php?act=test";
		MyApiRespone result = prov.callRequest (request);
		if (result == null || !result.isSuccess ()) {
			return null;
		}
		string aa = result.result;
		return result;
	}

}
