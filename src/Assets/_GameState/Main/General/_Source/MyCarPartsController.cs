/*
 * Finds this car's visual parts among its child objects by exact name and switches which variants
 * are shown for speed, attack and defense levels. autoCheckMyParts fills the part fields, and any
 * part it cannot find is set to this root object, so the setters always have a non-null target.
 * The instant setters hide every variant and then show the one that fits. The animated setters
 * slide parts with TweenPosition; their finish callbacks hide outgoing parts and reset them to
 * where their tween began. After an incoming part or a new skin, they fire inAoutAnimFinishEvent
 * once.
 */
using System;
using UnityEngine;

public class MyCarPartsController : MonoBehaviour {


	#region variables

	//externals

	public Material carMainMaterial;

	/// <summary>
	/// Part fields are filled by name in autoCheckMyParts or set in the inspector; the setters
	/// below dereference them without null checks.
	/// </summary>
	public GameObject carShadow;
	public GameObject carMeshCollider;

	/// <summary>
	/// Each wheel holds four tire variants as children. The tire fields are matched by name under
	/// their own wheel, because the same tire names repeat under every wheel.
	/// </summary>
	public GameObject carLeftForwardWheel;
	public GameObject carLeftForwardWheel_narrow_tire_B;
	public GameObject carLeftForwardWheel_narrow_tire_S;
	public GameObject carLeftForwardWheel_wide_tire_B;
	public GameObject carLeftForwardWheel_wide_tire_S;

	public GameObject carRightForwardWheel;
	public GameObject carRightForwardWheel_narrow_tire_B;
	public GameObject carRightForwardWheel_narrow_tire_S;
	public GameObject carRightForwardWheel_wide_tire_B;
	public GameObject carRightForwardWheel_wide_tire_S;

	public GameObject carLeftBehindWheel;
	public GameObject carLeftBehindWheel_narrow_tire_B;
	public GameObject carLeftBehindWheel_narrow_tire_S;
	public GameObject carLeftBehindWheel_wide_tire_B;
	public GameObject carLeftBehindWheel_wide_tire_S;

	public GameObject carRightBehindWheel;
	public GameObject carRightBehindWheel_narrow_tire_B;
	public GameObject carRightBehindWheel_narrow_tire_S;
	public GameObject carRightBehindWheel_wide_tire_B;
	public GameObject carRightBehindWheel_wide_tire_S;

	/// <summary>
	/// The _plus fields are the alternative shapes of pipes and rearviews shown at higher levels.
	/// </summary>
	public GameObject carLeftPipe;
	public GameObject carLeftPipe_plus;
	public GameObject carRightPipe;
	public GameObject carRightPipe_plus;
	public GameObject carShovel;
	public GameObject carWing;
	public GameObject carBumper;
	public GameObject carLeftRearview;
	public GameObject carLeftRearview_plus;
	public GameObject carRightRearview;
	public GameObject carRightRearview_plus;
	public GameObject powEffectPoint;

	/// <summary>
	/// Plates 1 to 4 are swapped one step at a time by setCarPlateForCarLevelWithAnim.
	/// </summary>
	public GameObject carPlate1;
	public GameObject carPlate2;
	public GameObject carPlate3;
	public GameObject carPlate4;

	public GameObject carLeftLight;
	public GameObject carRightLight;


	//internals

	public bool isPlus;
	/// <summary>
	/// When true, setCarPlatePos moves all four plates to changePlatePos at defense level 3 and
	/// back to orgPlatePos for any other level.
	/// </summary>
	public bool isChangePlatePos;
	public Vector3 orgPlatePos;
	public Vector3 changePlatePos;

	private Texture mainTex;

	/// <summary>
	/// Set by setSkin after a texture loads; setPartsForDefenseWithAnim skips calls for the level
	/// already applied. It starts at 0, so an animated call for level 0 does nothing until another
	/// level has been set.
	/// </summary>
	private int curSkinIndex;

	/// <summary>
	/// Raised when an incoming tween finishes or a skin loads, so that inAoutAnimFinish2Do fires
	/// the event; outgoing tweens leave it unset.
	/// </summary>
	private bool isInAnimFinish;

	/// <summary>
	/// One-shot listener: inAoutAnimFinish2Do clears it after invoking it, so callers must assign
	/// it again before each change they want to hear about.
	/// </summary>
	public MyTools.MyDelegateVoidVoid inAoutAnimFinishEvent;

	#endregion


	#region functions


	/// <summary>
	/// Run this before any setter unless every field was assigned in the inspector. A field already
	/// set keeps its value unless a child with the matching name is found, and if two children
	/// share a name, the later one in the array wins.
	/// </summary>
	public void autoCheckMyParts()
	{
		// The result includes this object's own Transform. It leaves out inactive children, so a
		// part that is inactive at this moment is not found and falls back to the root object
		// below.
		Transform[] trArray = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform tr in trArray){

			setThePartMatch(ref carShadow, tr.gameObject, "Shadow");
			setThePartMatch(ref carMeshCollider, tr.gameObject, "car_collision");
			
			setThePartMatch(ref carLeftPipe, tr.gameObject, "car_player_left_pipe");
			setThePartMatch(ref carLeftPipe_plus, tr.gameObject, "car_player_left_pipe_plus");
			setThePartMatch(ref carRightPipe, tr.gameObject, "car_player_right_pipe");
			setThePartMatch(ref carRightPipe_plus, tr.gameObject, "car_player_right_pipe_plus");

			setThePartMatch(ref carLeftBehindWheel, tr.gameObject, "car_wheel_LB");
			// The tire match reads parent.transform, so it is skipped until the wheel field is
			// set; Unity's bool conversion treats both null and destroyed objects as false.
			if(carLeftBehindWheel){
				setThePartMatch(ref carLeftBehindWheel_narrow_tire_B, tr.gameObject, "narrow_tire_B", carLeftBehindWheel);
				setThePartMatch(ref carLeftBehindWheel_narrow_tire_S, tr.gameObject, "narrow_tire_S", carLeftBehindWheel);
				setThePartMatch(ref carLeftBehindWheel_wide_tire_B, tr.gameObject, "wide_tire_B", carLeftBehindWheel);
				setThePartMatch(ref carLeftBehindWheel_wide_tire_S, tr.gameObject, "wide_tire_S", carLeftBehindWheel);
			}

			setThePartMatch(ref carLeftForwardWheel, tr.gameObject, "car_wheel_LF");
			if(carLeftForwardWheel){
				setThePartMatch(ref carLeftForwardWheel_narrow_tire_B, tr.gameObject, "narrow_tire_B", carLeftForwardWheel);
				setThePartMatch(ref carLeftForwardWheel_narrow_tire_S, tr.gameObject, "narrow_tire_S", carLeftForwardWheel);
				setThePartMatch(ref carLeftForwardWheel_wide_tire_B, tr.gameObject, "wide_tire_B", carLeftForwardWheel);
				setThePartMatch(ref carLeftForwardWheel_wide_tire_S, tr.gameObject, "wide_tire_S", carLeftForwardWheel);
			}
			
			setThePartMatch(ref carRightBehindWheel, tr.gameObject, "car_wheel_RB");
			if(carRightBehindWheel){
				setThePartMatch(ref carRightBehindWheel_narrow_tire_B, tr.gameObject, "narrow_tire_B", carRightBehindWheel);
				setThePartMatch(ref carRightBehindWheel_narrow_tire_S, tr.gameObject, "narrow_tire_S", carRightBehindWheel);
				setThePartMatch(ref carRightBehindWheel_wide_tire_B, tr.gameObject, "wide_tire_B", carRightBehindWheel);
				setThePartMatch(ref carRightBehindWheel_wide_tire_S, tr.gameObject, "wide_tire_S", carRightBehindWheel);
			}
			
			setThePartMatch(ref carRightForwardWheel, tr.gameObject, "car_wheel_RF");
			if(carRightForwardWheel){
				setThePartMatch(ref carRightForwardWheel_narrow_tire_B, tr.gameObject, "narrow_tire_B", carRightForwardWheel);
				setThePartMatch(ref carRightForwardWheel_narrow_tire_S, tr.gameObject, "narrow_tire_S", carRightForwardWheel);
				setThePartMatch(ref carRightForwardWheel_wide_tire_B, tr.gameObject, "wide_tire_B", carRightForwardWheel);
				setThePartMatch(ref carRightForwardWheel_wide_tire_S, tr.gameObject, "wide_tire_S", carRightForwardWheel);
			}
			
			setThePartMatch(ref carShovel, tr.gameObject, "car_player_shovel");
			setThePartMatch(ref carWing, tr.gameObject, "car_player_wing");
			setThePartMatch(ref carBumper, tr.gameObject, "car_player_bumper");
			setThePartMatch(ref carLeftRearview, tr.gameObject, "car_player_left_rearview");
			setThePartMatch(ref carLeftRearview_plus, tr.gameObject, "car_player_left_rearview_plus");
			setThePartMatch(ref carRightRearview, tr.gameObject, "car_player_right_rearview");
			setThePartMatch(ref carRightRearview_plus, tr.gameObject, "car_player_right_rearview_plus");
			setThePartMatch(ref powEffectPoint, tr.gameObject, "PowEffectPoint");

			setThePartMatch(ref carPlate1, tr.gameObject, "car_player_plate_01");
			setThePartMatch(ref carPlate2, tr.gameObject, "car_player_plate_02");
			setThePartMatch(ref carPlate3, tr.gameObject, "car_player_plate_03");
			setThePartMatch(ref carPlate4, tr.gameObject, "car_player_plate_04");

			setThePartMatch(ref carLeftLight, tr.gameObject, "joint_left_light");
			setThePartMatch(ref carRightLight, tr.gameObject, "joint_right_light");
			
		}

		// Each part still missing after the scan logs a warning and is pointed at this root
		// object. Later SetActive calls on such a part then act on the whole car instead of
		// throwing.
		checkPartIsNull(ref carShadow, "Shadow");
		checkPartIsNull(ref carMeshCollider, "car_collision");
		
		checkPartIsNull(ref carLeftPipe, "car_player_left_pipe");
		checkPartIsNull(ref carLeftPipe_plus, "car_player_left_pipe_plus");
		checkPartIsNull(ref carRightPipe, "car_player_right_pipe");
		checkPartIsNull(ref carRightPipe_plus, "car_player_right_pipe_plus");
		
		checkPartIsNull(ref carLeftBehindWheel, "car_wheel_LB");
		// The warning labels for tires use the field names, not the child names, because the child
		// names are the same under all four wheels.
		checkPartIsNull(ref carLeftBehindWheel_narrow_tire_B, "carLeftBehindWheel_narrow_tire_B");
		checkPartIsNull(ref carLeftBehindWheel_narrow_tire_S, "carLeftBehindWheel_narrow_tire_S");
		checkPartIsNull(ref carLeftBehindWheel_wide_tire_B, "carLeftBehindWheel_wide_tire_B");
		checkPartIsNull(ref carLeftBehindWheel_wide_tire_S, "carLeftBehindWheel_wide_tire_S");
		
		checkPartIsNull(ref carLeftForwardWheel, "car_wheel_LF");
		checkPartIsNull(ref carLeftForwardWheel_narrow_tire_B, "carLeftForwardWheel_narrow_tire_B");		
		checkPartIsNull(ref carLeftForwardWheel_narrow_tire_S, "carLeftForwardWheel_narrow_tire_S");
		checkPartIsNull(ref carLeftForwardWheel_wide_tire_B, "carLeftForwardWheel_wide_tire_B");
		checkPartIsNull(ref carLeftForwardWheel_wide_tire_S, "carLeftForwardWheel_wide_tire_S");
		
		checkPartIsNull(ref carRightBehindWheel, "car_wheel_RB");
		checkPartIsNull(ref carRightBehindWheel_narrow_tire_B, "carRightBehindWheel_narrow_tire_B");
		checkPartIsNull(ref carRightBehindWheel_narrow_tire_S, "carRightBehindWheel_narrow_tire_S");
		checkPartIsNull(ref carRightBehindWheel_wide_tire_B, "carRightBehindWheel_wide_tire_B");
		checkPartIsNull(ref carRightBehindWheel_wide_tire_S, "carRightBehindWheel_wide_tire_S");
		
		checkPartIsNull(ref carRightForwardWheel, "car_wheel_RF");
		checkPartIsNull(ref carRightForwardWheel_narrow_tire_B, "carRightForwardWheel_narrow_tire_B");
		checkPartIsNull(ref carRightForwardWheel_narrow_tire_S, "carRightForwardWheel_narrow_tire_S");
		checkPartIsNull(ref carRightForwardWheel_wide_tire_B, "carRightForwardWheel_wide_tire_B");
		checkPartIsNull(ref carRightForwardWheel_wide_tire_S, "carRightForwardWheel_wide_tire_S");
		
		checkPartIsNull(ref carShovel, "car_player_shovel");
		checkPartIsNull(ref carWing, "car_player_wing");
		checkPartIsNull(ref carBumper, "car_player_bumper");
		checkPartIsNull(ref carLeftRearview, "car_player_left_rearview");
		checkPartIsNull(ref carLeftRearview_plus, "car_player_left_rearview_plus");
		checkPartIsNull(ref carRightRearview, "car_player_right_rearview");
		checkPartIsNull(ref carRightRearview_plus, "car_player_right_rearview_plus");
		checkPartIsNull(ref powEffectPoint, "PowEffectPoint");

		checkPartIsNull(ref carPlate1, "car_player_plate_01");
		checkPartIsNull(ref carPlate2, "car_player_plate_02");
		checkPartIsNull(ref carPlate3, "car_player_plate_03");
		checkPartIsNull(ref carPlate4, "car_player_plate_04");

		checkPartIsNull(ref carLeftLight, "joint_left_light");
		checkPartIsNull(ref carRightLight, "joint_right_light");
	}

	/// <summary>
	/// Matches only when the name is equal and the direct parent is the given wheel. A tire nested
	/// one level deeper under that wheel is not matched.
	/// </summary>
	private void setThePartMatch(ref GameObject forMatchPart, GameObject forCheckPart, string matchName, GameObject parent)
	{
		if(forCheckPart.name == matchName && forCheckPart.transform.parent == parent.transform){
			forMatchPart = forCheckPart;
		}
	}
	
	private void setThePartMatch(ref GameObject forMatchPart, GameObject forCheckPart, string matchName)
	{
		if(forCheckPart.name == matchName){
			forMatchPart = forCheckPart;
		}
	}

	/// <summary>
	/// Replaces a null part with gameObject. Callers can test for this with a comparison against
	/// gameObject, as setPartsForDefense does for the bumper.
	/// </summary>
	private void checkPartIsNull(ref GameObject forMatchPart, string matchName)
	{
		if(forMatchPart==null){
			Debug.LogWarning("Part : " + matchName + " is null!!");
			forMatchPart = gameObject;
		}
	}
	
	/// <summary>
	/// Index 0 loads the _body_none texture, 1 loads _body_hightlight, and 2 and 3 both load
	/// _body_painted. A negative index takes the default and loads _body_none, and 4 or more
	/// returns before anything changes.
	/// </summary>
	private void setSkin(int index, string prefabName)
	{
		if(!carMainMaterial){
			Debug.LogWarning("car main material is null!!!");
			return;
		}
		if(index >= 4){
			return;
		}
		// Changing mainTexture alters this Material object itself, so every renderer that shares
		// it shows the new skin.
		mainTex = carMainMaterial.mainTexture;
		string skinName = "";
		switch(index)
		{
			case 0:
				// prefabName needs at least one '/' or indexing [1] throws. For example,
				// "Cars/car_a" with index 2 gives "car_a_body_painted", which is loaded from
				// Resources path "Cars/Textures/car_a_body_painted".
				skinName = prefabName.Split(new Char[]{'/'})[1] + "_body_none";
				break;
			case 1:
				skinName = prefabName.Split(new Char[]{'/'})[1] + "_body_hightlight";
				break;
			case 2:
				skinName = prefabName.Split(new Char[]{'/'})[1] + "_body_painted";
				break;
			case 3:
				skinName = prefabName.Split(new Char[]{'/'})[1] + "_body_painted";
				break;
			default:
				skinName = prefabName.Split(new Char[]{'/'})[1] + "_body_none";
				break;
		}
		Debug.Log(skinName); 
		Texture newTex = Resources.Load("Cars/Textures/" + skinName) as Texture;
		// On a failed load the texture, curSkinIndex and the finish event are all left unchanged.
		if(newTex == null){
			Debug.Log("skin : " + skinName + " load error!!!");
			return;
		}

		carMainMaterial.mainTexture = newTex;
		newTex = null;
		mainTex = carMainMaterial.mainTexture;
		curSkinIndex = index;

		// A loaded skin counts as a finished incoming change, so a waiting inAoutAnimFinishEvent
		// fires right away.
		isInAnimFinish = true;
		inAoutAnimFinish2Do();
	}
	

	public void setPartsForDefense(int defenseLevel, string carPrefabName)
	{
		// When the bumper is missing or fell back to the root object, the whole method returns,
		// and the skin and plate positions are not updated either.
		if(!carBumper || carBumper == gameObject)
			return;

		if(defenseLevel==3){
			carBumper.SetActive(true);
		}
		else{
			carBumper.SetActive(false);
		}

		setSkin(defenseLevel, carPrefabName);
		setCarPlatePos(defenseLevel);
	}
	
	/// <summary>
	/// Does nothing unless isChangePlatePos is set. It uses the same level-3 test as the bumper, so
	/// the plates move when the bumper appears.
	/// </summary>
	private void setCarPlatePos(int defenseLevel)
	{
		if(isChangePlatePos){
			if(defenseLevel==3){
				carPlate1.transform.localPosition = changePlatePos;
				carPlate2.transform.localPosition = changePlatePos;
				carPlate3.transform.localPosition = changePlatePos;
				carPlate4.transform.localPosition = changePlatePos;
			}
			else{
				carPlate1.transform.localPosition = orgPlatePos;
				carPlate2.transform.localPosition = orgPlatePos;
				carPlate3.transform.localPosition = orgPlatePos;
				carPlate4.transform.localPosition = orgPlatePos;
			}
		}
	}

	/// <summary>
	/// Hides all four plates, so a plate only becomes visible again through inCarPartAnim in
	/// setCarPlateForCarLevelWithAnim.
	/// </summary>
	public void setCarPlateForCarLevel(int carLevel)
	{
		carPlate1.SetActive(false);
		carPlate2.SetActive(false);
		carPlate3.SetActive(false);
		carPlate4.SetActive(false);
	}

	/// <summary>
	/// Every variant is turned off first, so exactly one tire set, one pipe pair and one mirror
	/// pair end up active, no matter what was shown before.
	/// </summary>
	public void setPartsForSpeedAndAttack(int speedLevel, int attackLevel)
	{
		carLeftForwardWheel_narrow_tire_B.SetActive(false);
		carLeftForwardWheel_narrow_tire_S.SetActive(false);
		carLeftForwardWheel_wide_tire_B.SetActive(false);
		carLeftForwardWheel_wide_tire_S.SetActive(false);
		
		carRightForwardWheel_narrow_tire_B.SetActive(false);
		carRightForwardWheel_narrow_tire_S.SetActive(false);
		carRightForwardWheel_wide_tire_B.SetActive(false);
		carRightForwardWheel_wide_tire_S.SetActive(false);
		
		carLeftBehindWheel_narrow_tire_B.SetActive(false);
		carLeftBehindWheel_narrow_tire_S.SetActive(false);
		carLeftBehindWheel_wide_tire_B.SetActive(false);
		carLeftBehindWheel_wide_tire_S.SetActive(false);
		
		carRightBehindWheel_narrow_tire_B.SetActive(false);
		carRightBehindWheel_narrow_tire_S.SetActive(false);
		carRightBehindWheel_wide_tire_B.SetActive(false);
		carRightBehindWheel_wide_tire_S.SetActive(false);

		// The key joins the two levels as digit strings, so speed 2 and attack 3 give "23". Speed
		// 0 picks the _S tires and speeds 1 to 3 pick _B; attacks 0 and 1 pick narrow and 2 and 3
		// pick wide. Any other key, such as speed 1 with attack 11 giving "111", falls to the
		// default narrow _S set.
		switch(speedLevel.ToString() + attackLevel.ToString())
		{
			case "00":
			case "01":
				carLeftForwardWheel_narrow_tire_S.SetActive(true);
				carRightForwardWheel_narrow_tire_S.SetActive(true);
				carLeftBehindWheel_narrow_tire_S.SetActive(true);
				carRightBehindWheel_narrow_tire_S.SetActive(true);
				break;
			case "02":
			case "03":
				carLeftForwardWheel_wide_tire_S.SetActive(true);
				carRightForwardWheel_wide_tire_S.SetActive(true);
				carLeftBehindWheel_wide_tire_S.SetActive(true);
				carRightBehindWheel_wide_tire_S.SetActive(true);
				break;
			case "10":
			case "11":
			case "20":
			case "21":
			case "30":
			case "31":
				carLeftForwardWheel_narrow_tire_B.SetActive(true);
				carRightForwardWheel_narrow_tire_B.SetActive(true);
				carLeftBehindWheel_narrow_tire_B.SetActive(true);
				carRightBehindWheel_narrow_tire_B.SetActive(true);
				break;
			case "12":
			case "13":
			case "22":
			case "23":
			case "32":
			case "33":
				carLeftForwardWheel_wide_tire_B.SetActive(true);
				carRightForwardWheel_wide_tire_B.SetActive(true);
				carLeftBehindWheel_wide_tire_B.SetActive(true);
				carRightBehindWheel_wide_tire_B.SetActive(true);
				break;
			default:
				carLeftForwardWheel_narrow_tire_S.SetActive(true);
				carRightForwardWheel_narrow_tire_S.SetActive(true);
				carLeftBehindWheel_narrow_tire_S.SetActive(true);
				carRightBehindWheel_narrow_tire_S.SetActive(true);
				break;
		}

		carLeftPipe.SetActive(false);
		carLeftPipe_plus.SetActive(false);
		carRightPipe.SetActive(false);
		carRightPipe_plus.SetActive(false);
		carShovel.SetActive(false);
		carWing.SetActive(false);
		
		carLeftRearview.SetActive(false);
		carLeftRearview_plus.SetActive(false);
		carRightRearview.SetActive(false);
		carRightRearview_plus.SetActive(false);

		// Speeds 2 and 3 swap in the plus pipes and set isPlus, and only speed 3 adds the wing.
		// Any speed outside 0 to 3 shows the plain pipes.
		switch(speedLevel)
		{
			case 0:
			case 1:
				carLeftPipe.SetActive(true);
				carRightPipe.SetActive(true);
				break;
			case 2:
				carLeftPipe_plus.SetActive(true);
				carRightPipe_plus.SetActive(true);
				isPlus = true;
				break;
			case 3:
				carLeftPipe_plus.SetActive(true);
				carRightPipe_plus.SetActive(true);
				isPlus = true;
				carWing.SetActive(true);
				break;
			default:
				carLeftPipe.SetActive(true);
				carRightPipe.SetActive(true);
				break;
		}

		// Attacks 1 and 2 show the plus mirrors, and attack 3 adds the shovel. Any other value
		// shows the plain mirrors.
		switch(attackLevel)
		{
			case 0:
				carLeftRearview.SetActive(true);
				carRightRearview.SetActive(true);
				break;
			case 1:
			case 2:
				carLeftRearview_plus.SetActive(true);
				carRightRearview_plus.SetActive(true);
				break;
			case 3:
				carLeftRearview_plus.SetActive(true);
				carRightRearview_plus.SetActive(true);
				carShovel.SetActive(true);
				break;
			default:
				carLeftRearview.SetActive(true);
				carRightRearview.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Animates only the change for the given pair, so it must be used when the new pair matches
	/// the key; keys starting with 0 do nothing. Wheel cases slide out the visible tire and slide
	/// in the new one, speed 2 swaps the pipes, and speed 3 only brings in the wing.
	/// </summary>
	public void setPartsForSpeedWithAnim(int speedLevel, int attackLevel)
	{
		switch(speedLevel.ToString() + attackLevel.ToString())
		{
		case "10":
		case "11":
			outCarWheelAnim(carLeftForwardWheel);
			outCarWheelAnim(carRightForwardWheel);
			outCarWheelAnim(carLeftBehindWheel);
			outCarWheelAnim(carRightBehindWheel);

			inCarWheelAnim(carLeftForwardWheel_narrow_tire_B);
			inCarWheelAnim(carRightForwardWheel_narrow_tire_B);
			inCarWheelAnim(carLeftBehindWheel_narrow_tire_B);
			inCarWheelAnim(carRightBehindWheel_narrow_tire_B);
			break;
		case "12":
		case "13":
			outCarWheelAnim(carLeftForwardWheel);
			outCarWheelAnim(carRightForwardWheel);
			outCarWheelAnim(carLeftBehindWheel);
			outCarWheelAnim(carRightBehindWheel);

			inCarWheelAnim(carLeftForwardWheel_wide_tire_B);
			inCarWheelAnim(carRightForwardWheel_wide_tire_B);
			inCarWheelAnim(carLeftBehindWheel_wide_tire_B);
			inCarWheelAnim(carRightBehindWheel_wide_tire_B);
			break;
		case "20":
		case "21":
		case "22":
		case "23":
			// Outgoing pipes move up 0.5 and to z -2. Incoming pipes start at z -2 and return to
			// their current position.
			outCarPartAnim(carLeftPipe, new Vector3(carLeftPipe.transform.localPosition.x, carLeftPipe.transform.localPosition.y + 0.5f, -2));
			outCarPartAnim(carRightPipe, new Vector3(carRightPipe.transform.localPosition.x, carRightPipe.transform.localPosition.y + 0.5f, -2));
			
			inCarPartAnim(carLeftPipe_plus, new Vector3(carLeftPipe_plus.transform.localPosition.x, carLeftPipe_plus.transform.localPosition.y, -2));
			inCarPartAnim(carRightPipe_plus, new Vector3(carRightPipe_plus.transform.localPosition.x, carRightPipe_plus.transform.localPosition.y, -2));
			break;
		case "30":
		case "31":
		case "32":
		case "33":
			inCarPartAnim(carWing, new Vector3(carWing.transform.localPosition.x, carWing.transform.localPosition.y, -1));
			break;
		}
	}

	/// <summary>
	/// Attack 1 swaps the mirrors, attack 2 swaps the tire set (wide _S at speed 0, wide _B
	/// otherwise), and attack 3 brings in the shovel from z 1. Keys with attack 0 do nothing.
	/// </summary>
	public void setPartsForAttackWithAnim(int speedLevel, int attackLevel)
	{
		switch(speedLevel.ToString() + attackLevel.ToString())
		{
		case "01":
		case "11":
		case "21":
		case "31":
			// The mirrors leave toward x -1 and x 1, and the plus mirrors arrive from those same x
			// values.
			outCarPartAnim(carLeftRearview, new Vector3(-1, carLeftRearview.transform.localPosition.y + 0.5f, carLeftRearview.transform.localPosition.z));
			outCarPartAnim(carRightRearview, new Vector3(1, carRightRearview.transform.localPosition.y + 0.5f, carRightRearview.transform.localPosition.z));

			inCarPartAnim(carLeftRearview_plus, new Vector3(-1, carLeftRearview_plus.transform.localPosition.y, carLeftRearview_plus.transform.localPosition.z));
			inCarPartAnim(carRightRearview_plus, new Vector3(1, carRightRearview_plus.transform.localPosition.y, carRightRearview_plus.transform.localPosition.z));
			break;
		case "02":
			outCarWheelAnim(carLeftForwardWheel);
			outCarWheelAnim(carRightForwardWheel);
			outCarWheelAnim(carLeftBehindWheel);
			outCarWheelAnim(carRightBehindWheel);

			inCarWheelAnim(carLeftForwardWheel_wide_tire_S);
			inCarWheelAnim(carRightForwardWheel_wide_tire_S);
			inCarWheelAnim(carLeftBehindWheel_wide_tire_S);
			inCarWheelAnim(carRightBehindWheel_wide_tire_S);
			break;
		case "12":
		case "22":
		case "32":
			outCarWheelAnim(carLeftForwardWheel);
			outCarWheelAnim(carRightForwardWheel);
			outCarWheelAnim(carLeftBehindWheel);
			outCarWheelAnim(carRightBehindWheel);
			
			inCarWheelAnim(carLeftForwardWheel_wide_tire_B);
			inCarWheelAnim(carRightForwardWheel_wide_tire_B);
			inCarWheelAnim(carLeftBehindWheel_wide_tire_B);
			inCarWheelAnim(carRightBehindWheel_wide_tire_B);
			break;
		case "03":
		case "13":
		case "23":
		case "33":
			inCarPartAnim(carShovel, new Vector3(carShovel.transform.localPosition.x, carShovel.transform.localPosition.y, 1));
			break;
		}
	}

	/// <summary>
	/// setSkin runs before the bumper animation. curSkinIndex is also set here for level 3, though
	/// setSkin already does this when its texture loads.
	/// </summary>
	public void setPartsForDefenseWithAnim(int defenseLevel, string carPrefabName)
	{
		if(curSkinIndex == defenseLevel)
			return;

		setSkin(defenseLevel, carPrefabName);
		setCarPlatePos(defenseLevel);

		if(defenseLevel==3){
			inCarPartAnim(carBumper, new Vector3(carBumper.transform.localPosition.x, carBumper.transform.localPosition.y, -1));
			curSkinIndex = defenseLevel;
		}
	}

	/// <summary>
	/// Level n slides plate n out and plate n+1 in, so level 2 swaps plate 2 for plate 3. Any value
	/// other than 1 to 3 repeats the level 1 swap.
	/// </summary>
	public void setCarPlateForCarLevelWithAnim(int carLevel)
	{
		switch(carLevel){
		case 1:
			outCarPartAnim(carPlate1, new Vector3(carPlate1.transform.localPosition.x, carPlate1.transform.localPosition.y + 0.5f, -2));
			inCarPartAnim(carPlate2, new Vector3(carPlate2.transform.localPosition.x, carPlate2.transform.localPosition.y, -2));
			break;
		case 2:
			outCarPartAnim(carPlate2, new Vector3(carPlate2.transform.localPosition.x, carPlate2.transform.localPosition.y + 0.5f, -2));
			inCarPartAnim(carPlate3, new Vector3(carPlate3.transform.localPosition.x, carPlate3.transform.localPosition.y, -2));
			break;
		case 3:
			outCarPartAnim(carPlate3, new Vector3(carPlate3.transform.localPosition.x, carPlate3.transform.localPosition.y + 0.5f, -2));
			inCarPartAnim(carPlate4, new Vector3(carPlate4.transform.localPosition.x, carPlate4.transform.localPosition.y, -2));
			break;
		default:
			outCarPartAnim(carPlate1, new Vector3(carPlate1.transform.localPosition.x, carPlate1.transform.localPosition.y + 0.5f, -2));
			inCarPartAnim(carPlate2, new Vector3(carPlate2.transform.localPosition.x, carPlate2.transform.localPosition.y, -2));
			break;
		}
	}

	/// <summary>
	/// Tweens the part from its current local position to toPos over 0.2 seconds. When the tween
	/// ends, outPartAnimFinish2Do hides the part and puts it back where the tween began.
	/// </summary>
	void outCarPartAnim(GameObject obj, Vector3 toPos)
	{
		float outTime = 0.2f;

		TweenPosition temPos = TweenPosition.Begin(obj, outTime, toPos);
		temPos.eventReceiver = this.gameObject;
		temPos.callWhenFinished = "outPartAnimFinish2Do";
	}

	/// <summary>
	/// orgPos is the start point, not the destination. The part's current local position is taken
	/// as the destination, so the part must be at its rest position when this is called.
	/// </summary>
	void inCarPartAnim(GameObject obj, Vector3 orgPos)
	{
		float inTime = 0.3f;

		//store the new orgPos and set part active
		Vector3 newPos = obj.transform.localPosition;
		obj.transform.localPosition = orgPos;
		obj.SetActive(true);
		
		TweenPosition temPos = TweenPosition.Begin(obj, inTime, newPos);
		temPos.eventReceiver = this.gameObject;
		temPos.callWhenFinished = "inPartAnimFinish2Do";
	}

	/// <summary>
	/// GetComponentsInChildren lists the parent itself first and skips inactive objects, so this
	/// picks the first active descendant, which is normally the tire variant now shown. If there is
	/// none, the whole wheel object is tweened.
	/// </summary>
	void outCarWheelAnim(GameObject parent)
	{
		float outTime = 0.2f;
		
		GameObject childObj = parent;
		foreach(Transform tr in parent.GetComponentsInChildren<Transform>()){
			if(tr!=parent.transform){
				childObj = tr.gameObject;
				break;
			}
		}

		// Wheels slide to a fixed local point (-1, 0.5, 0) whatever their current position is.
		TweenPosition temPos = TweenPosition.Begin(childObj, outTime, new Vector3(-1.0f, 0.5f, 0.0f));
		temPos.eventReceiver = this.gameObject;
		temPos.callWhenFinished = "outPartAnimFinish2Do";
	}

	/// <summary>
	/// The incoming tire starts at local (-1, 0, 0) and moves over 0.3 seconds to the position it
	/// had when this was called.
	/// </summary>
	void inCarWheelAnim(GameObject obj)
	{
		float inTime = 0.3f;
		
		//store the new orgPos and set part active
		Vector3 newPos = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3(-1.0f, 0.0f, 0.0f);
		obj.SetActive(true);
		
		TweenPosition temPos = TweenPosition.Begin(obj, inTime, newPos);
		temPos.eventReceiver = this.gameObject;
		temPos.callWhenFinished = "inPartAnimFinish2Do";
	}

	/// <summary>
	/// Receives the tweener through callWhenFinished. Resetting to the tween's from value leaves
	/// the hidden part at its rest spot, ready for a later inCarPartAnim, and destroying the tween
	/// removes the used component.
	/// </summary>
	private void outPartAnimFinish2Do(UITweener tw)
	{
		tw.gameObject.SetActive(false);
		tw.gameObject.transform.localPosition = ((TweenPosition)tw).from;
		GameObject.Destroy(tw);
		
		// isInAnimFinish is not set here, so an outgoing tween alone never fires the event.
		this.inAoutAnimFinish2Do();
	}

	/// <summary>
	/// When several parts slide in together, the first one to finish fires the event and clears it,
	/// so the later ones find it null.
	/// </summary>
	private void inPartAnimFinish2Do(UITweener tw)
	{
		GameObject.Destroy(tw);

		isInAnimFinish = true;
		this.inAoutAnimFinish2Do();
	}

	/// <summary>
	/// The flag is cleared even when no listener is set, so a finish with no listener is not
	/// remembered for a listener assigned afterwards.
	/// </summary>
	private void inAoutAnimFinish2Do()
	{
		if(isInAnimFinish){
			isInAnimFinish = false;
			if(inAoutAnimFinishEvent != null){
				inAoutAnimFinishEvent();
				inAoutAnimFinishEvent = null;
			}
		}
	}

	#endregion
}
