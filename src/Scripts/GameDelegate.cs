/*
 * Connects native code and the game. Native code calls this object's public instance methods by
 * name, and static methods send data the other way through GameDelegateNative. Each static
 * delegate slot holds one handler: Register replaces it and Cancel clears it. Awake stores the
 * instance in mGameDelegate and keeps the object across scene loads. A PK invitation waits in
 * pkMatchId until a registered handler reports that it handled it.
 */
using UnityEngine;
using System.Collections;

//和原生 (Android / 微信) 之间的桥: 原生用 UnitySendMessage 发到 "UnityGameDelegate" 上的这个组件
public class GameDelegate : MonoBehaviour {

	public delegate bool AcceptChallengeDelegate(string pkMatchId);
	public delegate void ApplicationDelegate(bool isActive);
	public delegate void AndroidBackKeyPressDelegate();
	public delegate void WechatSendResultDelegate(string argResult);

	public static GameDelegate mGameDelegate;

	protected static AcceptChallengeDelegate acceptChallengeDelegate;
	protected static ApplicationDelegate applicationDelegate;
	protected static AndroidBackKeyPressDelegate androidBackKeyPressDelegate;
	protected static WechatSendResultDelegate sendResultDelegate;

	//还没处理的微信 PK 邀请
	public string pkMatchId;

	void Awake() {
		mGameDelegate = this;
		DontDestroyOnLoad(gameObject);
	}

	//------------------ 注册 ------------------
	public static void RegisterAcceptChallengeDelegate(AcceptChallengeDelegate d) {
		// A new handler is offered any invitation that arrived while none was registered.
		acceptChallengeDelegate = d;
		if(mGameDelegate != null) {
			mGameDelegate.deliverChallenge();
		}
	}

	public static void CancelAcceptChallengeDelegate() {
		// Only the handler is cleared; a pending pkMatchId stays for the next one.
		acceptChallengeDelegate = null;
	}

	public static void RegisterApplicationDelegate(ApplicationDelegate d) {
		applicationDelegate = d;
	}

	public static void CancelGameApplicationDelegate() {
		applicationDelegate = null;
	}

	public static void RegisterAndroidBackKeyPressDelegate(AndroidBackKeyPressDelegate d) {
		androidBackKeyPressDelegate = d;
	}

	public static void CancelAndroidBackKeyPressDelegate() {
		androidBackKeyPressDelegate = null;
	}

	public static void RegisterSendResultDelegate(WechatSendResultDelegate d) {
		sendResultDelegate = d;
	}

	//------------------ 发到原生 ------------------
	public static void SendImageToWechat(byte[] img, int length, bool isShare) {
		// The result comes back through OnWechatSendResult to whatever sendResultDelegate is
		// registered, not to a handler given with this call.
		GameDelegateNative.SendImageToWechat(img, length, isShare, OnWechatSendResult);
	}

	public static void SendWeiXinPKToFriends(string pkMatchId, WechatSendResultDelegate d) {
		// The flag is false here and true in SendWeiXinPKToOneFriend; a null d simply drops the
		// result.
		GameDelegateNative.SendWeiXinPK(pkMatchId, false, delegate(string result) {
			if(d != null) d(result);
		});
	}

	public static void SendWeiXinPKToOneFriend(string pkMatchId, WechatSendResultDelegate d) {
		GameDelegateNative.SendWeiXinPK(pkMatchId, true, delegate(string result) {
			if(d != null) d(result);
		});
	}

	//------------------ 原生发来的消息 ------------------
	public static void OnWechatSendResult(string result) {
		if(sendResultDelegate != null) {
			sendResultDelegate(result);
		}
	}

	//微信里点了 PK 链接: 当前场景处理了 (返回 true) 就清掉, 否则留给下一个注册的场景
	public void OnAcceptChallenge(string matchId) {
		// A newer invitation replaces one that was never handled.
		pkMatchId = matchId;
		deliverChallenge();
	}

	public void OnAndroidBackKeyPress() {
		if(androidBackKeyPressDelegate != null) {
			androidBackKeyPressDelegate();
		}
	}

	void OnApplicationPause(bool paused) {
		if(applicationDelegate != null) {
			// The handler receives the opposite of paused: pausing passes false and resuming
			// passes true.
			applicationDelegate(!paused);
		}
	}

	protected void deliverChallenge() {
		// Nothing happens without both a pending id and a handler; the id is kept for later.
		if(string.IsNullOrEmpty(pkMatchId) || acceptChallengeDelegate == null) {
			return;
		}
		// A false return keeps the id, so the next scene that registers a handler gets it.
		if(acceptChallengeDelegate(pkMatchId)) {
			pkMatchId = null;
		}
	}
}
