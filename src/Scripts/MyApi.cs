/*
 * Sends one blocking HTTP request and reports failures in the returned MyApiRespone instead of
 * throwing. A success status gives stat "1" with the body as result; anything else gives stat "0"
 * with a message. GET appends the URL-encoded parameters to the URL, and POST sends them as a form
 * body. Failures are also logged as warnings.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

//阻塞的 HTTP 调用 (在 MyControllerAction.doThread 的线程里用)
public class MyApi {
	/// <summary>
	/// The shared client has no timeout of its own, so each call's cancellation token sets the
	/// limit.
	/// </summary>
	protected static HttpClient client = new HttpClient(){ Timeout = System.Threading.Timeout.InfiniteTimeSpan };

	public MyApi(){

	}

	public MyApiRespone callRequest(MyApiRequest request){
		MyApiRespone resp = new MyApiRespone();
		try {
			string query = makeQuery(request.parameters);
			HttpRequestMessage msg;
			if(request.isPost){
				msg = new HttpRequestMessage(HttpMethod.Post, request.baseUrl);
				msg.Content = new FormUrlEncodedContent(request.parameters);
			}
			else{
				string url = request.baseUrl;
				if(query != string.Empty)
					url += (url.Contains("?") ? "&" : "?") + query;
				msg = new HttpRequestMessage(HttpMethod.Get, url);
			}
			// A timeout of 0 or less falls back to 30000 ms. One token limits both the send and
			// the reading of the body.
			using(System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource(request.timeout > 0 ? request.timeout : 30000))
			using(HttpResponseMessage httpResp = client.Send(msg, cts.Token)){
				string body = httpResp.Content.ReadAsStringAsync(cts.Token).GetAwaiter().GetResult();
				// On a non-success status the body is read but dropped, and msg becomes, for
				// example, "HTTP 404 Not Found".
				if(!httpResp.IsSuccessStatusCode){
					resp.stat = "0";
					resp.msg = "HTTP " + (int)httpResp.StatusCode + " " + httpResp.ReasonPhrase;
					return resp;
				}
				resp.stat = "1";
				resp.msg = string.Empty;
				resp.result = body;
			}
		} catch (OperationCanceledException) {
			resp.stat = "0";
			resp.msg = "request timeout";
		} catch (Exception e) {
			resp.stat = "0";
			resp.msg = e.Message;
		}
		if(!resp.isSuccess())
			Debug.LogWarning("MyApi callRequest " + request.baseUrl + " failed: " + resp.msg);
		return resp;
	}

	protected static string makeQuery(List<KeyValuePair<string, string>> parameters){
		StringBuilder sb = new StringBuilder();
		foreach(KeyValuePair<string, string> p in parameters){
			if(sb.Length > 0)
				sb.Append('&');
			// Names and values are percent-encoded, so "a b" is sent as "a%20b".
			sb.Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(p.Value));
		}
		return sb.ToString();
	}
}
