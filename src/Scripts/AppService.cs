/*
 * Wraps a game server's HTTP API behind one lazily created shared AppService, with one method per
 * endpoint. Each endpoint method builds a request through getNewMyApiRequestByUrl, which sets the
 * timeout, base URL and the common _m, _v and _dev parameters. Most methods then add the current
 * player's id and token from getUserId and getUserToken plus their own fields, and hand the
 * request to callRequest. callRequest sends it through a lazily created MyApi and returns a typed
 * response whose _success flag, status and message report the outcome, filled from the JSON body
 * on success. Endpoints that upload larger records serialise them to JSON, Base64-encode them and
 * send them as a POST; play results and PK matches also get a double MD5 check code of the encoded
 * text. The static isTestUser flag changes the device id that is sent, and the end of the class
 * builds local sample car and map lists.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;


/// <summary>
/// A plain class, not a MonoBehaviour. Callers normally reach it through defaultService(), but the
/// public constructor also allows separate instances, and each instance gets its own MyApi.
/// </summary>
public class AppService {
	/// <summary>
	/// Filled by defaultService() on first use. Nothing here resets it, so it is returned for the
	/// rest of the run.
	/// </summary>
	protected static AppService _defaultService;

	/// <summary>
	/// Shared by every instance. When it is true, getUdid appends a suffix, so every request that
	/// sends udid reports a different device id from the normal one.
	/// </summary>
	protected static bool isTestUser;
	
	public AppService(){

	}

	/// <summary>
	/// Only affects requests built after this call, because getUdid reads the flag each time it
	/// runs.
	/// </summary>
	public static void setIsTestUser(bool b){
		isTestUser = b;
	}

	public static bool getIsTestUser(){
		return isTestUser;
	}

	/// <summary>
	/// Creates the instance on the first call and returns the same one afterwards, so everyone
	/// going through here shares its cached MyApi.
	/// </summary>
	public static AppService defaultService(){
		if(_defaultService == null){
			_defaultService = new AppService();
		}
		return _defaultService;
	}

	/// <summary>
	/// Per-instance client. defaultApi() creates it on first use and reuses it for every later call
	/// on this instance.
	/// </summary>
	protected MyApi _defaultApi;

	protected MyApi defaultApi(){
		if(_defaultApi == null){
			_defaultApi = new MyApi();
		}
		return _defaultApi;
	}

	/// <summary>
	/// Sends the request and always returns a non-null T, so callers tell outcomes apart by
	/// _success rather than by null. T must derive from AppServiceRespone and have a parameterless
	/// constructor so it can be created before the network call.
	/// </summary>
	protected T callRequest<T>(MyApiRequest request) where T: AppServiceRespone, new(){
		T res = new T();
		// Starts as failed, so the early return below reports failure without any further setup.
		res._success = false;
		MyApi defaultApi = this.defaultApi();		
		// The result is returned directly, so every endpoint method waits until MyApi.callRequest
		// has returned.
		MyApiRespone resp = defaultApi.callRequest(request);
		// A null reply leaves _stat and _msg at their defaults. A reply that reports failure
		// copies its stat and msg, so the caller can show why.
		if(resp == null || resp.isSuccess() == false){
			if(resp != null){
				res._stat = resp.stat;
				res._msg = resp.msg;
			}
			return res;
		}
		else{
			// Success is marked from the reply status alone, before the body is parsed.
			res._success = true;			
			string responeString = resp.result;			
			// Logs the whole raw result body on every successful call.
			Debug.Log("AppService callRequest result:" + responeString);
			// The typed response reads its own fields out of the result text, so what gets filled
			// depends on T.
			res.fillWithJsonString(responeString);
		}
		return res;
	}


	//----------------------------------
	protected static string getUserId(){
		// Prefers the logged-in user's id and falls back to AppDefaultData when it is null or
		// empty. For example, an empty curUserId sends the default id instead.
		string userId = AppUserDataManager.curUserId;
		if(userId == null || userId == string.Empty)
			userId = AppDefaultData.getUserId();
		return userId;
	}
	protected static string getUserToken(){
		// Chosen independently of getUserId, so the id and the token can come from different
		// sources when only one of the current values is empty.
		string userToken = AppUserDataManager.curUserToken;
		if(userToken == null || userToken == string.Empty)
			userToken = AppDefaultData.getUserToken();
		return userToken;
	}

	protected static string getUserName ()
	{
		// Returns null when there is no current user info or it has no userModel. The PK and rally
		// methods store that null as the user name in their request.
		AppUserDataInfo userDataInfo = AppUserDataManager.curUserDataInfo();
		string userName = null;
		if (userDataInfo != null && userDataInfo.userModel != null)
		{
			userName = userDataInfo.userModel.name;
		}
		return userName;
	}
	
	protected static string getUdid(){		
		// With the test flag set, a device id such as abc becomes abc_test; without it the id is
		// sent unchanged.
		string udid = AppDefaultData.getUdid();
		if(isTestUser)
			udid += "_test";
		return udid;
	}
	protected static string getMacAddress(){
		// Any exception while listing adapters or reading addresses is caught and reported as
		// null, so callers must handle both null and empty results.
		try {
			string macAddress = string.Empty;
			System.Net.NetworkInformation.NetworkInterface[] adapters =
	    			System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
			// Stops at the first adapter described as en0. For any other adapter it takes that
			// adapter's address and stops as soon as one is non-empty, so later adapters overwrite
			// earlier empty results.
			foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
			{
				// Logs each adapter's description as it is checked.
				Debug.Log(adapter.Description);
				if(adapter.Description == "en0") //iphone
				{
					macAddress = adapter.GetPhysicalAddress().ToString();
					break; //en0 如果是wifi的mac
				}
				//android
				macAddress = adapter.GetPhysicalAddress().ToString();
				if(macAddress != string.Empty)
					break;//在android上只拿第一个就可以
			}
			// Empty when there are no adapters or when every address read was empty.
			return macAddress;
		} catch (Exception) {
			return null; 
		}
	}
	/// <summary>
	/// Hashes the ASCII bytes of str. ASCIIEncoding turns characters outside ASCII into '?', so
	/// such strings hash the same as their '?' forms, and a null str makes GetBytes throw.
	/// </summary>
	public static string md5(string str){
		var md5Obj = System.Security.Cryptography.MD5.Create();
		byte[] encryptStr = System.Text.ASCIIEncoding.ASCII.GetBytes(str);
		byte[] md5Result = md5Obj.ComputeHash(encryptStr);
		
		System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
		
		// Each of the 16 hash bytes becomes two uppercase hex digits, for example 0x0A gives 0A.
		// The final ToLower turns the 32-character result into lowercase, giving 0a.
		for (int i = 0; i < md5Result.Length; i++) {
			sBuilder.Append(md5Result[i].ToString("X2"));
		}
		
		return sBuilder.ToString().ToLower();
	}

	/// <summary>
	/// Hashes a fixed prefix followed by str, then hashes that 32-character hex result again, so
	/// the output is always 32 lowercase hex characters. Callers pass the already Base64-encoded
	/// info text, so the code covers exactly the string sent as the info parameter.
	/// </summary>
	protected static string makeRequestContentMcode(string str){
		string newStr = AppService.md5(AppService.md5("REQUEST_MCODE_SALT_PLACEHOLDER"+str));
		return newStr;
	}

	/// <summary>
	/// Returns the fixed value android, which getNewMyApiRequestByUrl sends as _dev.
	/// </summary>
	public string getCurDev(){
		string curDev = string.Empty;
		curDev = "android";
		return curDev;
	}
	
	/// <summary>
	/// Builds the common part of every request: timeout, base URL, optional _m, then _v and _dev.
	/// After logging an error it returns null when the device value or AppConst.api_version is null
	/// or empty.
	/// </summary>
	protected MyApiRequest getNewMyApiRequestByUrl(string url){
		MyApiRequest request = new MyApiRequest();
		// Every request built here gets the same timeout value of 30000 as MyApiRequest defines
		// it.
		request.timeout = 30000;
		request.baseUrl = url;
		
		//公共
		if(AppConst.api_m!=null)
		if(!AppConst.api_m.Equals(string.Empty)){
			// _m is added only when AppConst.api_m is neither null nor empty. Otherwise the
			// parameter is left out entirely rather than sent blank.
			request.setParameter("_m", AppConst.api_m);
		}
		//公共end
		string curDev = getCurDev();
		string version = AppConst.api_version;
		// Checked after _m has been set, so on failure the partly built request is dropped and the
		// caller receives null.
		if(curDev == null || curDev.Equals(string.Empty)){
			Debug.LogError("api_dev is null");
			return null;
		}
		if(version == null || version.Equals(string.Empty)){
			Debug.LogError("api_v is null");
			return null;
		}
		// _v and _dev are set only after both checks have passed.
		request.setParameter("_v", version);
		request.setParameter("_dev", curDev);		
		return request;
	}

	/// <summary>
	/// Encodes to UTF-8 and then Base64; for example hi becomes aGk=. The batch-buy, play-result
	/// and PK methods use it for the JSON bodies they post.
	/// </summary>
	public string base64Encode(string str){
		byte[] bytes = Encoding.UTF8.GetBytes(str);
		return Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Reverses base64Encode. Convert.FromBase64String throws FormatException on text that is not
	/// valid Base64.
	/// </summary>
	public string base64Decode(string str){
		byte[] outputb = Convert.FromBase64String(str);
		return  Encoding.UTF8.GetString(outputb);
	}
	
	//////////////////////////-------------API  call---------///////////////////////
	//------------------------user api call start----------
	/**
		1.	登录
			请求参数
			参数名		必选	说明
			udid		√	游戏设备唯一编号
			user_id		×	玩家ID
			user_token	×	玩家口令
		
			返回参数结构
			MyApiRespone res
			参数名		说明
			stat		返回结果状态
			msg			返回错误信息
	**/
	public AppServiceCheckUserRespone checkUser(){
		// Unlike most calls, this one sends the device id (with the test suffix when the flag is
		// set) alongside the stored or default user id and token.
		string udid = AppService.getUdid();
		string apiUrl = AppConst.apiUrlCheckUser;		
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();

		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("udid",udid);
		request.setParameter("user_id",user_id);
		request.setParameter("user_token",user_token);
		AppServiceCheckUserRespone resp = callRequest<AppServiceCheckUserRespone>(request);
		return resp;
	}
	//-------------
	//同步玩家数据
	public AppServiceSynUserInfoRespone getSynUserInfo(){
		string apiUrl = AppConst.apiUrlSynUserInfo;
		
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",user_id);
		request.setParameter("user_token",user_token);
		
		AppServiceSynUserInfoRespone resp = callRequest<AppServiceSynUserInfoRespone>(request);
		return resp;
	}
	//设置玩家数据------------------
	public AppServiceSetUserInfoRespone setUserInfo(AppServiceSetUserInfoRequest req){
		string udid = AppService.getUdid();
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlsetUserInfo;
		
		string name = req.name;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("udid",udid);
		request.setParameter("user_id",user_id);
		request.setParameter("user_token",user_token);
		request.setParameter("name",name);
		AppServiceSetUserInfoRespone resp = callRequest<AppServiceSetUserInfoRespone>(request);
		return resp;
	}
	//------------------------user api call end------------

	//------------------------car api call start------------
	public AppServiceGetUserResListRespone getUserResList(AppServiceGetUserResListRequest req){
		string apiUrl = AppConst.apiUrlGetUserResList;
		req.userId = AppService.getUserId();
		string user_token = AppService.getUserToken();
			
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		AppServiceGetUserResListRespone resp = callRequest<AppServiceGetUserResListRespone>(request);
		return resp;
	}
	
	/// <summary>
	/// Takes no argument and identifies the player by id and token only.
	/// </summary>
	public AppServiceGetUserCarListRespone getUserCarList(){
		string apiUrl = AppConst.apiUrlgetUserCarList;
			
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",user_id);
		request.setParameter("user_token",user_token);
		AppServiceGetUserCarListRespone resp = callRequest<AppServiceGetUserCarListRespone>(request);
		return resp;
	}

	/// <summary>
	/// Sends car_id and value from req along with the player's id and token, overwriting req.userId
	/// with the current id.
	/// </summary>
	public AppServiceUpdateUserCarRespone updateUserCar(AppServiceUpdateUserCarRequest req){
		string apiUrl = AppConst.apiUrlUpdateUserCarLevel;
			
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);
		request.setParameter("value",req.val);
		
		AppServiceUpdateUserCarRespone resp = callRequest<AppServiceUpdateUserCarRespone>(request);
		return resp;
	}

	/// <summary>
	/// Same as updateUserCar plus a type parameter, sent to the car-property endpoint.
	/// </summary>
	public AppServiceUpdateUserCarPropertyRespone updateUserCarProperty(AppServiceUpdateUserCarPropertyRequest req){
		string apiUrl = AppConst.apiUrlUpdateUserCarProperty;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);
		request.setParameter("type",req.type);
		request.setParameter("value",req.val);
		AppServiceUpdateUserCarPropertyRespone resp = callRequest<AppServiceUpdateUserCarPropertyRespone>(request);
		return resp;
	}

	/// <summary>
	/// Sends only the car key, car level and gaizhuang level, with no user id or token.
	/// </summary>
	public AppServiceGetCarUpLevelInfoRespone getCarUpLevelInfo(AppServiceGetCarUpLevelInfoRequest req){
		string apiUrl = AppConst.apiUrlGetCarUpLevelInfo;
			
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("car_pk",req.carPk);
		request.setParameter("car_level",req.carLevel);
		request.setParameter("gaizhuang_level",req.gaizhuangLevel);
		
		AppServiceGetCarUpLevelInfoRespone resp = callRequest<AppServiceGetCarUpLevelInfoRespone>(request);
		return resp;
	}

	/// <summary>
	/// Sends req.test as the test parameter. It parses the reply as
	/// AppServiceUpdateUserCarPropertyRespone, the same type updateUserCarProperty returns.
	/// </summary>
	public AppServiceUpdateUserCarPropertyRespone resetUserCarLevel(AppServiceResetUserCarLevelRequest req){
		string apiUrl = AppConst.apiUrlResetUserCarLevel;
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();	
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);
		request.setParameter("test",req.test);
		
		AppServiceUpdateUserCarPropertyRespone resp = callRequest<AppServiceUpdateUserCarPropertyRespone>(request);
		return resp;
	}

	/// <summary>
	/// Sends the chosen car_id together with the player's id and token.
	/// </summary>
	public AppServiceChangeCurCarRespone changeCurCar(AppServiceChangeCurCarRequest req){
		string apiUrl = AppConst.apiUrlChangeCurCar;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);	
		AppServiceChangeCurCarRespone resp = callRequest<AppServiceChangeCurCarRespone>(request);
		return resp;
	}


	
	/// <summary>
	/// Reuses AppServiceUpdateUserCarRequest and its response type, and differs from updateUserCar
	/// only in the endpoint URL.
	/// </summary>
	public AppServiceUpdateUserCarRespone updateUserCarCarGaizhuangLevel(AppServiceUpdateUserCarRequest req){
		string apiUrl = AppConst.apiUrlUpdateUserCarGaizhuangLevel;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);
		request.setParameter("value",req.val);
		
		AppServiceUpdateUserCarRespone resp = callRequest<AppServiceUpdateUserCarRespone>(request);
		return resp;
	}
	
	//------------------------car api call end------------

	//------------------------car shop api call start------------
	public AppServiceGetShopCarListRespone getShopCarList(){
		// Sends only the common parameters, with no player id.
		string apiUrl = AppConst.apiUrlGetShopCarList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetShopCarListRespone resp = callRequest<AppServiceGetShopCarListRespone>(request);
		return resp;		
	}
	public AppServiceBuyShopCarRespone buyShopCar(AppServiceBuyShopCarRequest req){
		// A null req returns null rather than a failed response object, so callers of this and the
		// similar purchase methods must check for both.
		if(req == null)
			return null;
		string apiUrl = AppConst.apiUrlBuyShopCar;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();

		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		// Only car_id is taken from req. The user id in req is overwritten just above.
		request.setParameter("car_id",req.carId);
		
		AppServiceBuyShopCarRespone resp = callRequest<AppServiceBuyShopCarRespone>(request);
		return resp;
	}
	//------------------------car shop api call end------------

	//------------------------Pay api call start------------
	public AppServiceGetPayOrderNumberRespone getPayOrderNumber(AppServiceGetPayOrderNumberRequest req){
		// A null req returns null. Otherwise it sends the item id, pk, num and money with the
		// player's id and token.
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlGetPayOrderNumber;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("money",req.money);
		
		AppServiceGetPayOrderNumberRespone resp = callRequest<AppServiceGetPayOrderNumberRespone>(request);
		return resp;
	}

	/// <summary>
	/// A null req returns null. It sends every payment field from req exactly as given, including
	/// order_number, channel, payinfo, pay_mcode, start_time, send_time and mcode. None of these
	/// codes is computed here, unlike the infoMcode of the POST methods.
	/// </summary>
	public AppServiceBuyShopGemRespone buyShopGem(AppServiceBuyShopGemRequest req){
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuyShopGem;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("order_number",req.orderNumber);
		
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("money",req.money);
		request.setParameter("channel",req.channel);
		request.setParameter("payinfo",req.payinfo);
		
		request.setParameter("pay_mcode",req.payMcode);
		request.setParameter("start_time",req.startTime);
		request.setParameter("send_time",req.sendTime);
		request.setParameter("mcode",req.mcode);	
			
		AppServiceBuyShopGemRespone resp = callRequest<AppServiceBuyShopGemRespone>(request);
		return resp;
	}
	/// <summary>
	/// A null req returns null. It sends id, pk, num, gold and gem with the player's id and token.
	/// </summary>
	public AppServiceBuyShopGoldRespone buyShopGold(AppServiceBuyShopGoldRequest req){
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuyShopGold;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("gold",req.gold);
		request.setParameter("gem",req.gem);
				
		AppServiceBuyShopGoldRespone resp = callRequest<AppServiceBuyShopGoldRespone>(request);
		return resp;
	}
	
	//------------------------Pay api call end------------

	//------------------------buy others start---------------
	public AppServiceBuyShopItemRespone buyShopItem(AppServiceBuyShopItemRequest req){
		// Same fields as buyShopGold plus buy_num for the quantity bought.
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuyShopItem;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("gold",req.gold);
		request.setParameter("gem",req.gem);
		request.setParameter("buy_num",req.buyNum);
		
		AppServiceBuyShopItemRespone resp = callRequest<AppServiceBuyShopItemRespone>(request);
		return resp;
	}
	public AppServiceBatchBuyShopItemRespone batchBuyShopItem(AppServiceBatchBuyShopItemRequest req){
		// A null req returns null.
		if(req == null)
			return null;
		
		string apiUrl = AppConst.apiUrlBatchBuyShopItem;
		
		// The id and token go inside req.buy_info before serialising, so they travel inside the
		// encoded buy_info value rather than as separate parameters.
		req.buy_info.user_id = AppService.getUserId();
		req.buy_info.user_token = AppService.getUserToken();
		string infoStr = req.buy_info.toJsonString();
		infoStr = base64Encode(infoStr);
				
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		// Sent as a POST carrying only the encoded buy_info parameter; no check code is added
		// here.
		request.isPost = true;
		request.setParameter("buy_info",infoStr);
		AppServiceBatchBuyShopItemRespone resp = callRequest<AppServiceBatchBuyShopItemRespone>(request);
		return resp;
	}

	/// <summary>
	/// Same fields and null handling as buyShopGold, sent to the tili shop endpoint.
	/// </summary>
	public AppServiceBuyShopTiliRespone buyShopTili(AppServiceBuyShopTiliRequest req){
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuyShopTili;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("gold",req.gold);
		request.setParameter("gem",req.gem);
				
		AppServiceBuyShopTiliRespone resp = callRequest<AppServiceBuyShopTiliRespone>(request);
		return resp;
	}

	//------------------------buy others end-----------------

	public AppServiceGetShopGemListRespone getShopGemList(AppServiceGetShopGemListRequest req){
		// Sends only the channel from req. req must not be null, because req.channel is read
		// without a check.
		string apiUrl = AppConst.apiUrlGetShopGemList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("channel",req.channel);		
		AppServiceGetShopGemListRespone resp = callRequest<AppServiceGetShopGemListRespone>(request);
		return resp;	
	}
	public AppServiceGetShopGoldListRespone getShopGoldList(){
		// Sends the common parameters only.
		string apiUrl = AppConst.apiUrlGetShopGoldList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetShopGoldListRespone resp = callRequest<AppServiceGetShopGoldListRespone>(request);
		return resp;	
	}
	public AppServiceGetShopPropListRespone getShopPropList(){
		// Sends user_id alone; the token that is read is not added to the request.
		string apiUrl = AppConst.apiUrlGetShopPropList;
		
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",user_id);
		AppServiceGetShopPropListRespone resp = callRequest<AppServiceGetShopPropListRespone>(request);
		return resp;	
	}
	public AppServiceGetShopTiliListRespone getShopTiliList(){
		// Sends the common parameters only.
		string apiUrl = AppConst.apiUrlGetShopTiliList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetShopTiliListRespone resp = callRequest<AppServiceGetShopTiliListRespone>(request);
		return resp;	
	}

	//------------------------Copilot start------------------
	public AppServiceGetShopCopilotListRespone getShopCopilotList(){
		// Sends the common parameters only.
		string apiUrl = AppConst.apiUrlGetShopCopilotList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetShopCopilotListRespone resp = callRequest<AppServiceGetShopCopilotListRespone>(request);
		return resp;	
		
	}
	
	public AppServiceGetMyCopilotListRespone getMyCopilotList(){
		// Like getShopPropList, sends user_id but no token.
		string apiUrl = AppConst.apiUrlGetMyCopilotList;
		
		string user_id = AppService.getUserId();
		string user_token = AppService.getUserToken();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",user_id);
		AppServiceGetMyCopilotListRespone resp = callRequest<AppServiceGetMyCopilotListRespone>(request);
		return resp;	
	}
	public AppServiceFireCopilotRespone getFireCopilot(AppServiceFireCopilotRequest req){
		// Sends the user id plus req.id and req.pk without a token. req must not be null.
		string apiUrl = AppConst.apiUrlFireCopilot; //FireCopilot
		
		string user_id = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",user_id);
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		AppServiceFireCopilotRespone resp = callRequest<AppServiceFireCopilotRespone>(request);
		return resp;	
	}
	
	public AppServiceBuyShopCopilotRespone buyShopCopilot(AppServiceBuyShopCopilotRequest req){
		// A null req returns null. Otherwise it sends id, pk, num, gold and gem like the other
		// shop purchases.
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuyShopCopilot;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("id",req.id);
		request.setParameter("pk",req.pk);
		request.setParameter("num",req.num);
		request.setParameter("gold",req.gold);
		request.setParameter("gem",req.gem);
				
		AppServiceBuyShopCopilotRespone resp = callRequest<AppServiceBuyShopCopilotRespone>(request);
		return resp;
	}

	public AppServiceChangeCurCopilotRespone changeCurCopilot(AppServiceChangeCurCopilotRequest req){
		// Sends car_id together with copilot_id, along with the player's id and token.
		string apiUrl = AppConst.apiUrlChangeCurCopilot;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("car_id",req.carId);
		request.setParameter("copilot_id",req.copilotId);	
		AppServiceChangeCurCopilotRespone resp = callRequest<AppServiceChangeCurCopilotRespone>(request);
		return resp;
	}

	//随机购买副驾驶
	public AppServiceBuyShopCopilotRandomRespone OnBuyRandomCopilot(AppServiceBuyShopCopilotRandomRequest req)
	{
		
		// Besides the player's id and token, only choujiang_pk is taken from req.
		string apiUrl = AppConst.apiUrlBuyRandomCopilot;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		request.setParameter("choujiang_pk",req.choujiang_pk);
		AppServiceBuyShopCopilotRandomRespone resp = callRequest<AppServiceBuyShopCopilotRandomRespone>(request);
		return resp;
	}

	//------------------------Copilot end--------------------

	//------------------------Build start-----------------
	
	public AppServiceGetMyCarPartsListRespone getMyCarPartsList(AppServiceGetMyCarPartsListRequest req){
		// Sends the player's id and token; the parts list comes back in the typed response.
		string apiUrl = AppConst.apiUrlGetMyCarPartsList;
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
				
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		}
		AppServiceGetMyCarPartsListRespone resp = callRequest<AppServiceGetMyCarPartsListRespone>(request);
		return resp;	
	}
	public AppServiceGetMyCarPartsShopListRespone getMyCarPartsShopList(AppServiceGetAllCarPartsShopListRequest req){
		// Takes an AppServiceGetAllCarPartsShopListRequest, but only uses it to hold the user id
		// that is sent with the token.
		string apiUrl = AppConst.apiUrlGetMyCarPartsShopList;
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
				
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		}
		AppServiceGetMyCarPartsShopListRespone resp = callRequest<AppServiceGetMyCarPartsShopListRespone>(request);
		return resp;	
	}
	public AppServiceBuildMyCarRespone sendBuildMyCar(AppServiceBuildMyCarRequest req){
		// A null req returns null. Otherwise it sends id and car_pk with the player's id and
		// token.
		if(req == null)
			return null;
		string user_token = AppService.getUserToken();
		string apiUrl = AppConst.apiUrlBuildMyCar; //BuildMyCar
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		req.userId = AppService.getUserId();
		request.setParameter("user_id",req.userId);
		request.setParameter("user_token",user_token);
		
		request.setParameter("id",req.id);
		request.setParameter("car_pk",req.carPk);
				
		AppServiceBuildMyCarRespone resp = callRequest<AppServiceBuildMyCarRespone>(request);
		return resp;
	}
	//------------------------Build end-----------------
	//------------Tasks begin-------------------
	public AppServiceGetTaskListRespone GetTaskList (AppServiceGetTaskListRequest req) {
		// Sends the player's id and token only.
		string apiUrl = AppConst.apiUrlGetTaskList;
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if (req != null) {
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		AppServiceGetTaskListRespone resp = callRequest<AppServiceGetTaskListRespone>(request);
		return resp;
	}
	
	public AppServiceReceiveAwardsRespone GetReceiveAwards(AppServiceReceiveAwardsRequest req)
	{
		// Sends user_id and task_id without the token. This request type names its field user_id
		// rather than userId.
		string apiUrl = AppConst.apiUrlGetReward;
		string user_token = AppService.getUserToken();
		req.user_id = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if (req != null) {
			request.setParameter("user_id",req.user_id);
			request.setParameter("task_id",req.task_id);
		}
		
		AppServiceReceiveAwardsRespone resp = callRequest<AppServiceReceiveAwardsRespone>(request);
		return resp;
		
	}
	//------------Tasks end--------------------- 
    //------------------------fuben api call start------------
    public AppServiceGetFubenListRespone getFubenList()
    {
        // Sends the common parameters only.
        string apiUrl = AppConst.apiUrlGetFubenList;

        MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
        AppServiceGetFubenListRespone resp = callRequest<AppServiceGetFubenListRespone>(request);
        return resp;
    }
	public AppServiceGetFubenDetailRespone getFubenDetail(AppServiceGetFubenDetailRequest req)
	{
		// Logs req as JSON before anything else. It then sends fuben_pk, skey and car_pk with the
		// player's id and token.
		Debug.Log("getFubenDetail req:" + req.toJsonString());
		string apiUrl = AppConst.apiUrlGetFubenDetail;

		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);

			request.setParameter("fuben_pk",req.fubenPk);
			request.setParameter("skey",req.skey);
			request.setParameter("car_pk",req.carPk);
		}
		AppServiceGetFubenDetailRespone resp = callRequest<AppServiceGetFubenDetailRespone>(request);
		return resp;
		
	}

    public AppServiceSendPlayResultRespone sendPlayResult(AppServiceSendPlayResultRequest req)
    {
        // Stores the current id and token inside req, sends the whole record as Base64-encoded
        // JSON in a POST info parameter, and adds infoMcode as a check code.
        string apiUrl = AppConst.apiUrlSendFubenPlayResult;
        
		req.userId = AppService.getUserId();
        req.userToken = AppService.getUserToken();
		string infoStr = req.toJsonString();
        infoStr = base64Encode(infoStr);

        MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
        request.isPost = true;
        request.setParameter("info", infoStr);
        // The code is taken from the Base64 text, not the raw JSON. Computing it from anything
        // other than the exact string sent as info would give a different value.
        String infoMcode = makeRequestContentMcode(infoStr);
        Debug.Log("infoMcode:" + infoMcode);
        request.setParameter("infoMcode", infoMcode);
        
        AppServiceSendPlayResultRespone resp = callRequest<AppServiceSendPlayResultRespone>(request);
        return resp;
    }
    //------------------------fuben api call end------------
	//------------------------rally api call start------------
	public AppServiceGetRallyGroupListRespone getRallyGroupList()
	{
		// Sends the common parameters only.
		string apiUrl = AppConst.apiUrlGetRallyGroupList;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetRallyGroupListRespone resp = callRequest<AppServiceGetRallyGroupListRespone>(request);
		return resp;	
		
	}
	public AppServiceGetRallyListRespone getRallyList(AppServiceGetRallyListRequest req)
	{
		// Sends group_id from req with the player's id and token.
		string apiUrl = AppConst.apiUrlGetRallyList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("group_id",req.groupId);
		}
		AppServiceGetRallyListRespone resp = callRequest<AppServiceGetRallyListRespone>(request);
		return resp;
	}

	public AppServiceSendPlayRallyResultRespone sendRallyPlayResult(AppServiceSendPlayRallyResultRequest req)
	{
		// Also stores the user name, which is null when no user model is loaded. It then follows
		// the same Base64 POST plus infoMcode pattern as sendPlayResult.
		string apiUrl = AppConst.apiUrlSendPlayRallyResult;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		req.userToken = AppService.getUserToken();
		req.userName = AppService.getUserName();
		string infoStr = req.toJsonString();
		infoStr = base64Encode(infoStr);
		
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.isPost = true;
		request.setParameter("info",infoStr);
		String infoMcode = makeRequestContentMcode(infoStr);
		Debug.Log("infoMcode:" + infoMcode);
		request.setParameter("infoMcode", infoMcode);
		
		AppServiceSendPlayRallyResultRespone resp = callRequest<AppServiceSendPlayRallyResultRespone>(request);
		return resp;
	}

	public AppServiceGetEnterRallyRespone getEnterRally(AppServiceGetEnterRallyRequest req)
	{
		// Sends group_id and car_pk with the player's id and token.
		string apiUrl = AppConst.apiUrlEnterRally;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("group_id",req.groupId);
			request.setParameter("car_pk",req.carPk);
		}
		AppServiceGetEnterRallyRespone resp = callRequest<AppServiceGetEnterRallyRespone>(request);
		return resp;
	}

	public AppServiceBuyRallyTicketRespone buyRallyTicket(AppServiceBuyRallyTicketRequest req)
	{
		// Sends only the player's id and token.
		string apiUrl = AppConst.apiUrlBuyRallyTicket;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		AppServiceBuyRallyTicketRespone resp = callRequest<AppServiceBuyRallyTicketRespone>(request);
		return resp;
	}

	public AppServiceGetRallyItemListRespone getRallyItemList(AppServiceGetRallyItemListRequest req)
	{
		// Sends only the player's id and token.
		string apiUrl = AppConst.apiUrlGetRallyItemList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		AppServiceGetRallyItemListRespone resp = callRequest<AppServiceGetRallyItemListRespone>(request);
		return resp;
	}

	public AppServiceBuyRallyDaoJuRespone buyRallyDaoJu(AppServiceBuyRallyDaoJuRequest req)
	{
		// Sends the user id, id and pk plus the fixed value rally for the for parameter, without a
		// token.
		string apiUrl = AppConst.apiUrlBuyRallyDaoJu;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null)
		{
			request.setParameter("user_id",req.userId);
			request.setParameter("id",req.id);
			request.setParameter("pk",req.pk);
			request.setParameter("for","rally");
		}
		AppServiceBuyRallyDaoJuRespone resp = callRequest<AppServiceBuyRallyDaoJuRespone>(request);
		return resp;
	}

	//------------------------rally api call end------------

	//------------------------PK api call start------------
	public AppServiceRejectedPkRespone RejectedPk(AppServiceRejectedPkRequest req){
		// Sends user_id and match_id without a token.
		string apiUrl = AppConst.apiUrlPkRejected;
		string user_token = AppService.getUserToken();
		req.user_id = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if (req !=null) {
			request.setParameter("user_id",req.user_id);
			request.setParameter("match_id",req.match_id);
		}
		AppServiceRejectedPkRespone resp = callRequest<AppServiceRejectedPkRespone>(request);
		return resp;
	}
	//------------------------PK api call end------------
	//公告begin
	public AppServiceAnnouncementRespone GetAnnouncement (AppServiceAnnouncementRequest req)
	{
		// Ignores req and sends only the common parameters.
		string apiUrl = AppConst.apiUrlAnnouncement;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceAnnouncementRespone resp = callRequest<AppServiceAnnouncementRespone>(request);
		return resp;
	}
	
	//---------------------注册登录---
	//登录注册AppServiceRegistUserRequest
	public AppServiceRegistUserRespone UserRegist(AppServiceRegistUserRequest req){
		// With a null req the request carries only the common parameters. Otherwise it sends udid,
		// the current id and token, and the login name and password from req.
		string apiUrl = AppConst.apiUrlUserRegist;
	
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			string udid = getUdid();
			string user_id = getUserId();
			string user_token = getUserToken();
			request.setParameter("udid",udid);
			request.setParameter("user_id",user_id);
			request.setParameter("user_token",user_token);
			
			request.setParameter("login_name",req.login_name);
			request.setParameter("login_pwd",req.login_pwd);
		}
		AppServiceRegistUserRespone resp = callRequest<AppServiceRegistUserRespone>(request);
		return resp;
	}

	public AppServiceLoginUserRespone UserLogin(AppServiceLoginUserRequest req){
		// Sends udid with the login name and password, but unlike UserRegist it sends no user id
		// or token.
		string apiUrl = AppConst.apiUrlUserLogin;
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){

			string udid = getUdid();
			request.setParameter("udid",udid);
			
			request.setParameter("login_name",req.login_name);
			request.setParameter("login_pwd",req.login_pwd);

		}
		AppServiceLoginUserRespone resp = callRequest<AppServiceLoginUserRespone>(request);
		return resp;
	}
	//-------设置匹配记录已读
	public AppServiceSetPkMatchInformationReadRespone SetPkMatchInformationRead (AppServiceSetPkMatchInformationReadRequest req)
	{
		// Sends user_id and match_id without a token.
		string apiUrl = AppConst.apiUrlSetPkInfomationRead;
		
		string user_token = AppService.getUserToken();
		req.user_id = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if (req != null) {
			request.setParameter("user_id",req.user_id);
			request.setParameter("match_id",req.match_id);
		}
		AppServiceSetPkMatchInformationReadRespone resp = callRequest<AppServiceSetPkMatchInformationReadRespone>(request);
		return resp;
	}
	//----------奖励----------
	public AppServiceGetNoRewardPrizeListRespone getNoRewardPrizeList(AppServiceGetNoRewardPrizeListRequest req){
		// Sends only the player's id and token.
		string apiUrl = AppConst.apiUrlGetNoRewardPrizeList;	
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		AppServiceGetNoRewardPrizeListRespone resp = callRequest<AppServiceGetNoRewardPrizeListRespone>(request);
		return resp;
	}

	public AppServiceDoRewardPrizesRespone doRewardPrizes(AppServiceDoRewardPrizesRequest req){
		// Sends only the player's id and token; no field of req chooses which prizes are meant.
		string apiUrl = AppConst.apiUrlDoRewardPrize;
			
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();

		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		AppServiceDoRewardPrizesRespone resp = callRequest<AppServiceDoRewardPrizesRespone>(request);
		return resp;
	}

	// PK比赛-------
	public AppServiceGetPKMatchListRespone getPKMatchList(AppServiceGetPKMatchListRequest req)
	{
		// Sends user_level from req in addition to the player's id and token.
		string apiUrl = AppConst.apiUrlGetPKMatchList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("user_level",req.userLevel);
		}
		
		AppServiceGetPKMatchListRespone resp = callRequest<AppServiceGetPKMatchListRespone>(request);
		return resp;		
	}
	
	public AppServiceGetPKMatchListRespone getMyPKMatchList(AppServiceGetPKMatchListRequest req)
	{
		// Uses the same request and response types as getPKMatchList, but without user_level and
		// to a different endpoint.
		string apiUrl = AppConst.apiUrlGetMyAllPKMatchList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		
		AppServiceGetPKMatchListRespone resp = callRequest<AppServiceGetPKMatchListRespone>(request);
		return resp;		
	}

	public AppServiceGetMyNotFinishPKMatchListRespone getMyNotFinishPKMatchList(AppServiceGetPKMatchListRequest req)
	{
		// Takes the shared PK list request but parses the reply into its own response type.
		string apiUrl = AppConst.apiUrlGetMyNotFinishPKMatchList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		
		AppServiceGetMyNotFinishPKMatchListRespone resp = callRequest<AppServiceGetMyNotFinishPKMatchListRespone>(request);
		return resp;		
	}

	public AppServiceGetPKMatchListRespone getMyNotGetGoldPKMatchList(AppServiceGetPKMatchListRequest req)
	{
		// Shares AppServiceGetPKMatchListRespone with getPKMatchList and getMyPKMatchList.
		string apiUrl = AppConst.apiUrlGetMyNotGetGoldPKMatchList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		
		AppServiceGetPKMatchListRespone resp = callRequest<AppServiceGetPKMatchListRespone>(request);
		return resp;		
	}

	public AppServiceGetPKGroupListRespone getPKGroupList(AppServiceGetPKMatchListRequest req)
	{
		// Takes the PK list request but only uses it to carry the user id.
		string apiUrl = AppConst.apiUrlGetPKGroupList;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		
		AppServiceGetPKGroupListRespone resp = callRequest<AppServiceGetPKGroupListRespone>(request);
		return resp;		
	}
	public AppServiceCreatePKMatchRespone createPKMatch(AppServiceCreatePKMatchRequest req){
		// Id, token and name are placed in req before serialising, so they sit inside the JSON and
		// the infoMcode covers them too.
		string apiUrl = AppConst.apiUrlCreatePKMatch;
		req.userId = AppService.getUserId();
		req.userToken = AppService.getUserToken();
		req.userName = AppService.getUserName();
		
		string infoStr = req.toJsonString();
		infoStr = base64Encode(infoStr);

		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.isPost = true;
		request.setParameter("info", infoStr);
		//for md5
		String infoMcode = makeRequestContentMcode(infoStr);
		Debug.Log("infoMcode:" + infoMcode);
		request.setParameter("infoMcode", infoMcode);
		
		AppServiceCreatePKMatchRespone resp = callRequest<AppServiceCreatePKMatchRespone>(request);
		return resp;		
	}

	public AppServiceCreatePKMatchRespone joinPKMatch(AppServiceJoinPKMatchRequest req){
		// Same encoded POST as createPKMatch. The reply is parsed as
		// AppServiceCreatePKMatchRespone, the same type createPKMatch returns.
		string apiUrl = AppConst.apiUrlJoinPKMatch;
		req.userId = AppService.getUserId();
		req.userToken = AppService.getUserToken();
		req.userName = AppService.getUserName();
		
		string infoStr = req.toJsonString();
		infoStr = base64Encode(infoStr);
		
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.isPost = true;
		request.setParameter("info", infoStr);
		//for md5
		String infoMcode = makeRequestContentMcode(infoStr);
		Debug.Log("infoMcode:" + infoMcode);
		request.setParameter("infoMcode", infoMcode);
		
		AppServiceCreatePKMatchRespone resp = callRequest<AppServiceCreatePKMatchRespone>(request);
		return resp;		
	}

	public AppServiceSendPKMatchResultRespone sendPKMatchResult(AppServiceSendPKMatchResultRequest req){
		// Same encoded POST with infoMcode as createPKMatch, sent to the result endpoint.
		string apiUrl = AppConst.apiUrlSendPKMatchResult;
		req.userId = AppService.getUserId();
		req.userToken = AppService.getUserToken();
		req.userName = AppService.getUserName();
		
		string infoStr = req.toJsonString();
		infoStr = base64Encode(infoStr);
		
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		request.isPost = true;
		request.setParameter("info", infoStr);
		//for md5
		String infoMcode = makeRequestContentMcode(infoStr);
		Debug.Log("infoMcode:" + infoMcode);
		request.setParameter("infoMcode", infoMcode);
		
		AppServiceSendPKMatchResultRespone resp = callRequest<AppServiceSendPKMatchResultRespone>(request);
		return resp;		
	}

	public AppServiceGetPKMatchRewardRespone getPKMatchReward(AppServiceGetPKMatchRewardRequest req)
	{
		// Sends match_id with the player's id and token.
		string apiUrl = AppConst.apiUrlGetPKMatchReward;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("match_id",req.matchId);
		}
		
		AppServiceGetPKMatchRewardRespone resp = callRequest<AppServiceGetPKMatchRewardRespone>(request);
		return resp;		
	}
	public AppServiceGetOnePKMatchInfoRespone getOnePKMatchInfo(AppServiceGetOnePKMatchInfoRequest req)
	{
		//OnePKMatch
		string apiUrl = AppConst.apiUrlGetOnePKMatchInfo;
		
		// Sends only match_id, with no player id. With a null req the request carries only the
		// common parameters.
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("match_id",req.matchId);
		}
		
		AppServiceGetOnePKMatchInfoRespone resp = callRequest<AppServiceGetOnePKMatchInfoRespone>(request);
		return resp;		
	}
	public AppServiceOnePKMatchSendLinkRespone doOnePKMatchSendLink(AppServiceOnePKMatchSendLinkRequest req)
	{
		//OnePKMatch
		string apiUrl = AppConst.apiUrlOnePKMatchSendLink;
		
		// Sends match_id with the player's id and token.
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("match_id",req.matchId);
		}
		
		AppServiceOnePKMatchSendLinkRespone resp = callRequest<AppServiceOnePKMatchSendLinkRespone>(request);
		return resp;		
	}
	
	public AppServiceGetPKMatchDetailRespone getPKMatchDetail(AppServiceGetPKMatchDetailRequest req)
	{
		// Sends match_id and car_pk with the player's id and token.
		string apiUrl = AppConst.apiUrlGetPKMatchDetail;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("match_id",req.matchId);
			request.setParameter("car_pk",req.carPk);
		}
		
		AppServiceGetPKMatchDetailRespone resp = callRequest<AppServiceGetPKMatchDetailRespone>(request);
		return resp;		
	}
	
	public AppServiceGetPkFillHPByGemRespone getPkFillHPByGem(AppServiceGetPkFillHPByGemRequest req)
	{
		// Sends match_id, buy_num and gem with the player's id and token.
		string apiUrl = AppConst.apiUrlPkFillHpByGem;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("match_id",req.matchId);
			request.setParameter("buy_num",req.buyNum);
			request.setParameter("gem",req.gem);
		}
		
		AppServiceGetPkFillHPByGemRespone resp = callRequest<AppServiceGetPkFillHPByGemRespone>(request);
		return resp;		
	}
	public AppServiceGetPkFillOillByGemRespone getPkFillOillByGem(AppServiceGetPkFillOillByGemRequest req)
	{
		// Same fields as getPkFillHPByGem, sent to the oil endpoint.
		string apiUrl = AppConst.apiUrlPkFillOillByGem;

		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();

		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("match_id",req.matchId);
			request.setParameter("buy_num",req.buyNum);
			request.setParameter("gem",req.gem);
		}
		
		AppServiceGetPkFillOillByGemRespone resp = callRequest<AppServiceGetPkFillOillByGemRespone>(request);
		return resp;		
	}

	//飙车比赛补加油，补氧气
	public AppServiceGetRallyFillHPByGemRespone getRallyFillHPByGem(AppServiceGetRallyFillHPByGemRequest req)
	{
		// Rally counterpart of getPkFillHPByGem, with the same fields keyed by group_id instead of
		// match_id.
		string apiUrl = AppConst.apiUrlRallyFillHpByGem;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("group_id",req.groupId);
			request.setParameter("buy_num",req.buyNum);
			request.setParameter("gem",req.gem);
		}
		
		AppServiceGetRallyFillHPByGemRespone resp = callRequest<AppServiceGetRallyFillHPByGemRespone>(request);
		return resp;		
	}
	public AppServiceGetRallyFillOillByGemRespone getRallyFillOillByGem(AppServiceGetRallyFillOillByGemRequest req)
	{
		// Rally counterpart of getPkFillOillByGem, keyed by group_id.
		string apiUrl = AppConst.apiUrlRallyFillOillByGem;
		
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
			request.setParameter("group_id",req.groupId);
			request.setParameter("buy_num",req.buyNum);
			request.setParameter("gem",req.gem);
		}
		
		AppServiceGetRallyFillOillByGemRespone resp = callRequest<AppServiceGetRallyFillOillByGemRespone>(request);
		return resp;		
	}

	//api for getDifficultyRate DifficultyRate
	public AppServiceGetDifficultyRateRespone getDifficultyRate(AppServiceGetDifficultyRateRequest req)
	{
		// Ignores req and sends only the common parameters.
		string apiUrl = AppConst.apiUrlGetDifficultyRate; 
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		AppServiceGetDifficultyRateRespone resp = callRequest<AppServiceGetDifficultyRateRespone>(request);
		return resp;	
		
	}
	
	public AppServiceGetRewardFirstPayRespone getRewardFirstPay(AppServiceGetRewardFirstPayRequest req)
	{
		// Sends only the player's id and token.
		string apiUrl = AppConst.apiUrlGetRewardFirstPay;
		string user_token = AppService.getUserToken();
		req.userId = AppService.getUserId();
		
		MyApiRequest request = getNewMyApiRequestByUrl(apiUrl);
		if(req != null){
			request.setParameter("user_id",req.userId);
			request.setParameter("user_token",user_token);
		}
		
		AppServiceGetRewardFirstPayRespone resp = callRequest<AppServiceGetRewardFirstPayRespone>(request);
		return resp;	
		
	}

	/////////////////////-------------API  call---------///////////////////////
	
	public CarModel getCarModelWithPk(string pk){
		// Rebuilds the local list on every call and returns the first model whose pk equals the
		// argument, or null if none does. pk must not be null, because Equals is called on it; for
		// example 2 returns the model named mycar(1).
		ArrayList carList = getAllCarList();
		CarModel carModel = null;
		for(int i=0,len = carList.Count;i<len;i++){
			carModel = (CarModel)carList[i];
			if(pk.Equals(carModel.pk))
				return carModel;
		}
		return null;
	}
	
	//模拟一些车
	public  ArrayList getAllCarList(){
		// Builds three models locally without any server call. Values grow with i: i = 1 gives
		// maxSpeed 200, acceleration 150, hp 250, level 2, price 2000 and nextlevelJingyan 2000.
		ArrayList carList = new ArrayList();
		
		Debug.Log("getAllCarList:");
		
		for(int i=0;i<3;i++){
			CarModel model = new CarModel();
			// pk counts from 1 while the name index counts from 0.
			model.pk  = "" + (i+1);
			model.name = "mycar("+i+")";
			CarPropertyModel propertyModel = new CarPropertyModel();
			propertyModel.maxSpeed = 100 + i*100;
			propertyModel.acceleration = 100 + 50*i;
			propertyModel.hp = 200 + 50 * i;
			propertyModel.level = 1 + i;
			propertyModel.price = 1000 + i*1000;
			// Asks for the amount needed to reach the next level; level 3 looks up level 4, giving
			// 3000.
			propertyModel.nextlevelJingyan = getLevelJingYan(propertyModel.level+1);
			
			model.property = propertyModel;
			
			carList.Add(model);
		}
		
		return carList;
	}
	
	public  ArrayList getAllMapList(){
		// Returns three local MapModels with pk 1_1 to 1_3, all in group simple_1.
		ArrayList mapList = new ArrayList();
		for(int i=1;i<=3;i++){
			MapModel model = new MapModel();
			model.pk  = "1_"+i;
			model.desc = "desc 1_"+i;
			model.name = "map("+i+")";
			model.group = "simple_1";
			mapList.Add(model);
		}
		
		return mapList;
	}
	
	//计算下一级升级需要的经验--按理说等级从服务器取，因为没有升级在这里算
	public int getLevelJingYan(int level){
		// Linear in the level: level 1 needs 0, level 2 needs 1000 and level 4 needs 3000. Level 0
		// or below gives zero or a negative value.
		return 1000 * (level-1);
	}
}
