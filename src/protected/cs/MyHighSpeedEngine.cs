/*
 * Keeps a gas reserve for a speed boost and drains it every physics step while the component is
 * enabled. The drain rate comes from GameInfo.allLevelUseGasCoefficient, picked by the current
 * boost level. OpenEngineWithUseAmount raises the level and sets a gas budget for that activation.
 * FixedUpdate drains both the reserve and the budget, and calls CloseEngine when either runs out.
 * It raises event 0 when the reserve is empty and event 1 when the budget is spent. The UI ratio
 * divides by maxGasAmount, so it relies on ResetWithGas having set a nonzero maximum.
 */
using UnityEngine;

public class MyHighSpeedEngine : MonoBehaviour {

	public delegate void MyHighSpeedEngineDelegate(int evn);
	public MyHighSpeedEngineDelegate OnHighSpeedEngineEvent;
	
	public float maxGasAmount = 0;
	private float curGasAmount = 0;
	private float useAmount = 0;
	private int _curAddSpeedLevel = 0;
	private float _curLevelUseGasCoefficient = 0;//当前使用的消耗系数。
	
	void FixedUpdate(){
		// Unity skips FixedUpdate on a disabled component, so gas drains only while the engine is
		// open. The rate is per second: a coefficient of 2 over 0.5 s removes 1 unit.
		curGasAmount -= (Time.deltaTime * _curLevelUseGasCoefficient);
		if(curGasAmount <= 0){
			if(OnHighSpeedEngineEvent != null){
				OnHighSpeedEngineEvent(0);//没气了。
			}
			CloseEngine();//如果没气了，自动关闭。
		}
		// A useAmount above zero marks an activation that has a budget. ResetWithGas and
		// CloseEngine both set it back to 0.
		if(useAmount > 0){
			useAmount -= (Time.deltaTime * _curLevelUseGasCoefficient);
			if(useAmount <= 0){
				if(OnHighSpeedEngineEvent != null){
					OnHighSpeedEngineEvent(1);//气已经用完。
				}
				CloseEngine();
			}
		}
		MyGame.m_Game.mUI.setPlayerCarTotalEnergyProgress(curGasAmount/maxGasAmount);
	}
	
	/*重置多少气*/
	public void ResetWithGas(float amount){
		useAmount = 0;
		_curAddSpeedLevel = 0;
		maxGasAmount = amount;
		curGasAmount = amount;
		enabled = false;
	}
	
	/*增加多少气*/
	public void AddAmount(float amount){
		curGasAmount += amount;
		if(curGasAmount > maxGasAmount){
			curGasAmount = maxGasAmount;
		}
		MyGame.m_Game.mUI.setPlayerCarTotalEnergyProgress(curGasAmount/maxGasAmount);
	}
	
	public void OpenEngine(){
		enabled = true;
	}
	
	public bool OpenEngineWithUseAmount(float amount){
		if(curGasAmount <= 0){
			return false;
		}
		// Each successful call moves up one level, and levels count from 1, so level 1 reads index
		// 0. With three coefficients, a fourth call while open returns false and changes nothing.
		if(_curAddSpeedLevel < GameInfo.allLevelUseGasCoefficient.Length){
			_curAddSpeedLevel++;
			_curLevelUseGasCoefficient = GameInfo.allLevelUseGasCoefficient[_curAddSpeedLevel - 1];
		}else{
			return false;
		}
		if(enabled == false){
			enabled = true;
		}
		useAmount = amount;
		return true;
	}

	/*使用所有气。*/
	public bool OpenEngineWithAllGas(){
		// The budget equals the whole reserve, so both drain together. Event 0 fires, and
		// CloseEngine zeroes useAmount before its check, so event 1 does not also fire.
		return OpenEngineWithUseAmount(curGasAmount);
	}
	
	public void CloseEngine(){
		useAmount = 0;
		// Clearing the level makes the next activation start again at the first coefficient.
		_curAddSpeedLevel = 0;
		enabled = false;
	}
	
	public int GetCurAddSpeedLevel(){
		return _curAddSpeedLevel;
	}
}
