using UnityEngine;

/// <summary>
/// Forwards stack show and close, with the pushed or popped object, to the methods named by
/// ShowFunctionCallBack and CloseFunctionCallBack on this GameObject.
/// </summary>
public class StackController : BaseStackSequences_Controller 
{
	public string ShowFunctionCallBack;
	
	public string CloseFunctionCallBack;
	
	/// <summary>
	/// Stacks the show.
	/// </summary>
	/// <param name='vObject'>
	/// V object.
	/// </param>
	public override void StackShow(object vObject)
	{
		gameObject.SendMessage(ShowFunctionCallBack,vObject);
	}
	
	/// <summary>
	/// 这个物体把一个被压入栈的指针传进来--Stacks the close.
	/// </summary>
	/// <param name='vObject'>
	/// V object.
	/// </param>
	public override void StackClose(object vObject)
	{
		gameObject.SendMessage(CloseFunctionCallBack,vObject);
	}
}
