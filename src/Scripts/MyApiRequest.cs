/*
 * Describes one request for MyApi: GET by default, with the timeout in milliseconds and 30000 as
 * the default. setParameter keeps names unique. An existing name gets its new value in its old
 * position, and a new name is appended. A null value becomes an empty string.
 */
using System;
using System.Collections.Generic;

//一次 HTTP 请求: 地址, 参数, GET/POST, 超时 (毫秒)
public class MyApiRequest {
	public string baseUrl;
	public bool isPost = false;
	public int timeout = 30000;

	public List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

	public MyApiRequest(){

	}

	public void setParameter(string name, string value){
		if(value == null)
			value = string.Empty;
		for(int i = 0; i < parameters.Count; i++){
			if(parameters[i].Key == name){
				parameters[i] = new KeyValuePair<string, string>(name, value);
				return;
			}
		}
		parameters.Add(new KeyValuePair<string, string>(name, value));
	}
}
