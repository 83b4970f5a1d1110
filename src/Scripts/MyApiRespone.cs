using System;

//HTTP 请求的结果: 成功时 result 是返回的内容, 失败时 stat 不是 "1", msg 是原因
public class MyApiRespone {
	public string stat;
	public string msg;
	public string result;

	public MyApiRespone(){

	}

	public bool isSuccess(){
		return "1".Equals(stat);
	}
}
