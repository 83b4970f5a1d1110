using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Every instance shares the static _arrary and _TopIndex. _TopIndex is -1 when empty, so Count is
/// _TopIndex + 1; for example, three pushes give _TopIndex 2 and Count 3.
/// </summary>
public class StackSequences_ArraryList
{
	//堆栈
	private static ArrayList _arrary = null;
	
	//栈顶索引
	private static int _TopIndex = 0;
	
	private static StackSequences_ArraryList _instance = null;
	
	/// <summary>
	/// Ctors
	/// -1时为空
	/// </summary>
	public StackSequences_ArraryList()
	{
		// Any construction resets _TopIndex to -1 even if _arrary still holds items. GetInstance
		// constructs only when _instance is null.
		_TopIndex = -1;
		
		if(_arrary == null)
		{
			_arrary = new ArrayList();	   //先进后出，后进先出
		}
	}
	
	/// <summary>
	/// Gets the GetInstance.
	/// </summary>
	/// <returns>
	/// The GetInstance.
	/// </returns>
	public static StackSequences_ArraryList GetInstance() 
	{ 
		if(_instance == null) { _instance = new StackSequences_ArraryList(); } 
		return _instance;
	}
	
	/// <summary>
	/// Gets the Size.
	/// </summary>
	/// <value>
	/// The Size.
	/// </value>
	public int Count
	{
		get{
			return _TopIndex + 1;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is empty.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
	/// </value>
	public bool IsEmpty
	{
		get{
			// Pop and Peek return null on an empty stack rather than throwing, so callers must
			// check.
			return _TopIndex == -1;
		}
	}
	
	/// <summary>
	/// Push the specified vItem.
	/// </summary>
	/// <param name='vItem'>
	/// The item.
	/// </param>
	public void Push(object vItem)
	{
		_arrary.Add(vItem);
		
		_TopIndex ++;
	}
	
	/// <summary>
	/// Pop this instance.
	/// </summary>
	public object Pop()
	{
		object temp = null;
		
		if(IsEmpty)
			return temp;
		
		// Peek must run before RemoveAt, since after removal _TopIndex would point past the end.
		temp = Peek();
		
		//删除栈顶的对象
		_arrary.RemoveAt(_TopIndex);
		
		_TopIndex --;
		
		return temp;
	}
	
	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void Clear()
	{
		// Clearing also drops _instance, so the next GetInstance builds a new stack with an empty
		// list.
		if(_arrary != null)
		{
			_arrary.Clear();
			
			_arrary = null;
			
			_TopIndex = -1;
			
			_instance = null;
		}
	}
	
	/// <summary>
	/// Peek this instance.
	/// </summary>
	public object Peek()
	{
		if(!IsEmpty)
			return _arrary[_TopIndex];
		return null;
	}
	
	/// <summary>
	/// Determines whether this instance is full.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is full; otherwise, <c>false</c>.
	/// </returns>
	private bool IsFull()
	{
		return _TopIndex == _arrary.Count - 1;
	}
	
	/// <summary>
	/// Removes the item.
	/// </summary>
	/// <param name='vObject'>
	/// V object.
	/// </param>
	private void RemoveItem(object vObject)
	{
		// LastIndexOf takes the most recent copy when an item was pushed more than once.
		int Index = _arrary.LastIndexOf(vObject);
		_arrary.RemoveAt(Index);
	}
	
	/// <summary>
	/// Determines whether this instance is current object exist.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is current object exist; otherwise, <c>false</c>.
	/// </returns>
	private bool IsCurrentObjectExist()
	{
		object vObject = GetTopItem();
		
		for(int i = _TopIndex-1; i > 0; i--)
		{
			if(vObject == _arrary[i])
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Gets the top item.
	/// </summary>
	/// <returns>
	/// The top item.
	/// </returns>
	private object GetTopItem()
	{
		return _arrary[_TopIndex];
	}
}
