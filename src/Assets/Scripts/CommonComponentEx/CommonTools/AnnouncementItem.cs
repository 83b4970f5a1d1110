using UnityEngine;

/// <summary>
/// Toggles between open and closed through a tween. Lock drops further clicks until
/// TweenCallBackFunction runs at the end of the tween.
/// </summary>
public class AnnouncementItem : MonoBehaviour {
	
	//定义此物体的工作
    [HideInInspector]
	public bool IsOpen = false;
	
	public UISprite ItemPicSprite;

	public string OpenItemSpritePicName;
	public UIButtonTween ButtonScale;
	
	//TweenPlay的物体
	public GameObject TweenGameObject;
	
	//Tween方向箭头的物体
	public GameObject DirectionPicObject;
	
	public Quaternion DirectionPicMovingVector;
		
    public UILabel title;
    public UILabel note;
  	
    private AnnouncementModel vModel;
	
	private bool Lock = false;
	
	private string CurrentItemSpriteName = string.Empty;
	
	/// <summary>
	/// Inits the item.
	/// </summary>
	/// <param name='vObject'>
	/// V object.
	/// </param>
	public void InitAnnouncementItem(object vObject)
	{
        vModel = new AnnouncementModel();
		
	    vModel = null;
		
        vModel = (AnnouncementModel)vObject;
		
		title.text = vModel.title;
		note.text = vModel.content;
		
		TweenGameObject.SetActive(false);
		
		Lock = false;
		
		IsOpen = false;
	}
	
	/// <summary>
	/// Ons the item click.
	/// </summary>
	public void OnItemClick()
	{
		if(!Lock)
		{
			Lock = true;
			
			ButtonScale.enabled = true;
			
			// When opening, the open sprite is set before the tween plays. When closing, the
			// original sprite comes back only in TweenCallBackFunction.
			if(!IsCurrentItemOpen())
			{
				ChangePic();
			}
			
			ButtonScale.Play(true);
			
            // IsOpen has not flipped yet here, so the negation is the state being moved to.
            MovingDirectObject(!IsCurrentItemOpen());
		}
	}
	
    /// <summary>
    /// 通过外部调用直接关闭该选项
    /// </summary>
    public void CloseItem()
    {
        // This reuses the click path, so it does nothing while a tween is still running and Lock
        // is set.
        if(IsCurrentItemOpen())
        {
            OnItemClick();
        }
    }
	
	/// <summary>
	/// Movings the direct object.
	/// </summary>
	/// <param name='vIsOpen'>
	/// V is open.
	/// </param>
	private void MovingDirectObject(bool vIsOpen)
	{
		if(DirectionPicObject == null)
		{
			return;	
		}
		
		DirectionPicObject.transform.localRotation = (vIsOpen == true) ? DirectionPicMovingVector : new Quaternion(0,0,0,0);
	}
	
	/// <summary>
	/// Tweens the callback function.
	/// </summary>
	public void TweenCallBackFunction()
	{
		if(Lock)
		{
			Lock = false;
		}
		
		ChangePic();
		
		// IsOpen flips only after the tween finishes, so queries made during the tween report the
		// old state.
		IsOpen = (IsOpen == true) ? false : true;
		
		ButtonScale.enabled = false;
	}
	
	/// <summary>
	/// Changes the pic.
	/// </summary>
	private void ChangePic()
	{
		if(!IsCurrentItemOpen())
		{
			//Backuptxt
			BackUpNotOpenPicSpriteName();
			ItemPicSprite.spriteName = OpenItemSpritePicName;
			return;
		}
		else
		{
			//Reset original pic name
		 	ItemPicSprite.spriteName = BackUpNotOpenPicSpriteName();
		}
	}
	
	/// <summary>
	/// Determines whether this instance is current item open.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is current item open; otherwise, <c>false</c>.
	/// </returns>
	public bool IsCurrentItemOpen()
	{
        return IsOpen;
	}
	
	/// <summary>
	/// Backup the spirte name.
	/// </summary>
	/// <returns>
	/// The the spirte name.
	/// </returns>
	private string BackUpNotOpenPicSpriteName()
	{
		// Only the first name seen is kept. Later calls return the not-open sprite even while the
		// open one is showing.
		if(CurrentItemSpriteName == string.Empty)
		{
			CurrentItemSpriteName = ItemPicSprite.spriteName;
		}
		
		return CurrentItemSpriteName;
	}
}
