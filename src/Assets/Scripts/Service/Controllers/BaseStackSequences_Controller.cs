/*
 * Keeps a stack of shown panels in the static StackSequences_ArraryList singleton, so every
 * controller and the static methods share one stack. Showing deactivates the current top object
 * and pushes the new one, and closing pops it. The instance methods call the virtual StackShow and
 * StackClose hooks for subclasses. The static methods also reactivate the object below and toggle
 * a shared background that is visible only while the stack is non-empty.
 */
using UnityEngine;

public class BaseStackSequences_Controller : MonoBehaviour 
{
	
	private static GameObject m_ExFunctionBackGround = null;

	/// <summary>
	/// Ctors
	/// </summary>
	public BaseStackSequences_Controller()
	{
	}

	/// <summary>
	/// 进栈，隐藏原栈顶物体，然后调用子类的StackShow()
	/// </summary>
    public void DoShowObject(object vObject)
	{
        if (!StackSequences_ArraryList.GetInstance().IsEmpty)
        {
            GameObject _gameobject = StackSequences_ArraryList.GetInstance().Peek() as GameObject;
            _gameobject.SetActive(false);
        }

		StackSequences_ArraryList.GetInstance().Push(vObject);

        StackShow(vObject);
	}
	public virtual void StackShow(object vObject)
	{
	}

	/// <summary>
	/// 出栈
	/// </summary>
    public void DoCloseObject(bool bNeedSetActiveFalse = false)
	{
		object obj = StackSequences_ArraryList.GetInstance().Pop();

        if (bNeedSetActiveFalse)
        {
            ((GameObject) obj).SetActive(false);
        }
		
		StackClose(obj);
	}
	public virtual void StackClose(object vObject)
	{
	}

    /// <summary>
    /// Only the first non-null object passed while the stack is empty is kept as the background;
    /// later calls only hide it again.
    /// </summary>
    public static void InitBackGround(ref GameObject vObject)
    {
        if (vObject == null)
		{
			return;
		}

		if(IsEmpty()) 
		{
            if (m_ExFunctionBackGround == null)
            {
                m_ExFunctionBackGround = vObject;
            }

            m_ExFunctionBackGround.SetActive(false);
        }
    }
    
    public static void DoShowObjectStatic(object vObject)
    {
		if(IsEmpty()) 
		{
			ShowBackGround();
		}
		
        if (!IsEmpty())
        {
            GameObject _gameobject = StackSequences_ArraryList.GetInstance().Peek() as GameObject;
            _gameobject.SetActive(false);
        }

		StackSequences_ArraryList.GetInstance().Push(vObject);
    }

    /// <summary>
    /// Returns the new top, not the popped object. Example: with stack [A, B], B is popped, A is
    /// reactivated and returned; with [A] alone, the stack empties, the background is hidden and
    /// null is returned.
    /// </summary>
    public static object DoCloseObjectStatic(bool bNeedSetPeekObjectActiveFalse = false)
    {
        GameObject _popgameobject = (GameObject)StackSequences_ArraryList.GetInstance().Peek(); //栈顶

        if (bNeedSetPeekObjectActiveFalse)
        {
            _popgameobject.SetActive(false);
        }

        object newOne = new object();		
      
        newOne = StackSequences_ArraryList.GetInstance().Pop();

        GameObject _gameobject = (GameObject)StackSequences_ArraryList.GetInstance().Peek();

        if (_gameobject != null)
        {
            _gameobject.SetActive(true);
        }
        
		if(IsEmpty())
		{
			HideBackGround();
		}

        return _gameobject;
    }

    /// <summary>
    /// Clear also drops the singleton, so the next GetInstance builds a new empty stack.
    /// </summary>
    public static void ClearStatic()
    {
        StackSequences_ArraryList.GetInstance().Clear();
    }

    public static int Count()
    {
        return StackSequences_ArraryList.GetInstance().Count;
    }

    public static bool IsEmpty()
    {
        return StackSequences_ArraryList.GetInstance().IsEmpty;
    }
	
	private static void ShowBackGround()
	{
		if(m_ExFunctionBackGround != null)
		{
			m_ExFunctionBackGround.SetActive(true);
		}
	}
	
	private static void HideBackGround()
	{
		if(m_ExFunctionBackGround != null)
		{
			m_ExFunctionBackGround.SetActive(false);
		}
	}
}
