/*
 * Holds the signed-in player's profile model and current car, loaded from and saved to
 * user_info.txt, and keeps userModel.curCarId in step with the chosen car.
 */
using UnityEngine;

public class AppUserDataInfo
{
	public string userId;
	public UserInfoModel userModel;
	protected CarModel _curCarModel;
	public string lastMapGroup;
	public string lastMapPk;
	
	public AppUserDataInfo ()
	{
	}
	
	/// <summary>
	/// The setter writes the car's id, or null, into userModel.curCarId, so userModel must be set
	/// before a car is assigned.
	/// </summary>
	public CarModel curCarModel {
		get {
			return this._curCarModel;
		}
		set {
			this._curCarModel = value;
			if (this._curCarModel != null) {
				userModel.curCarId = this._curCarModel.id;
			} else {
				userModel.curCarId = null;
			}
		}
	}

	public void fillUserModel (UserInfoModel tModel)
	{
		if (this.userModel == null) {
			this.userModel = new UserInfoModel ();
		}
		this.userModel.fillWithModel (tModel);
		// Backdates the refill start by the part already grown: with tiliGrowTime 600,
		// tiliLeaveTime 200 and Time.time 1000, menuSetYouliangTime becomes 1000 - (600 - 200) =
		// 600.
		float maxTiliTime = this.userModel.tiliGrowTime * 1.0f;
		float yigrowTime = maxTiliTime;
		float needyigrowTime = this.userModel.tiliLeaveTime * 1.0f;
		GameInfo.menuSetYouliangTime = Time.time - (yigrowTime - needyigrowTime);
	}

	protected string _getFilename ()
	{
		string filename = "user_info.txt";
		return filename;
	}
	
	public void reloadData ()
	{
		string filename = this._getFilename ();
		string userDataJsonContent = MyFileManager.readContentFromUserDataWithFilename (filename);
		Debug.Log ("userDataJsonContent:|" + userDataJsonContent + "|");
		// An empty or missing file leaves userModel as it was.
		if (string.IsNullOrEmpty (userDataJsonContent)) {
			return;
		}
		this.userModel = MyModel.modelWithJsonString<UserInfoModel> (userDataJsonContent);
		Debug.Log ("userModel:" + this.userModel.toJsonString ());
		// Restoring the current car goes through the car list, which curUserCarList loads on
		// demand.
		string tCarId = AppDefaultData.getCurCarId ();
		if (!string.IsNullOrEmpty (tCarId)) {
			this.curCarModel = AppUserDataManager.curUserCarList ().getCarModelById (tCarId);
			if (this.curCarModel != null) {
				Debug.Log ("this.curCarModel:" + this.curCarModel.toJsonString ());
			}
		}
	}
	
	public void saveData ()
	{
		// A level of zero or below is stored as 1.
		if (this.userModel != null && this.userModel.level <= 0) {
			this.userModel.level = 1;
		}
		string filename = this._getFilename ();
		if (this.userModel != null) {
			string jsonData = this.userModel.toJsonString ();
			MyFileManager.writeContentToUserDataWithFilename (jsonData, filename);
		}
	}

}
