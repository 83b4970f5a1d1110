/*
 * Tracks a health value kept between zero and a maximum, with an invincible switch that blocks
 * changes, and shows a progress bar through its ValueController. Awake caches the controller,
 * Start zeroes and hides the bar, and ShowHpProgess reveals it again.
 */
using UnityEngine;

public class MyHealth : MonoBehaviour {

	public float m_fMaxHealth = 100;
	public float m_fHealth = 100;

	public bool m_bInvincible = false;

	public GameObject hpProgessObj;
	ValueController _hpValueCon;


	void Awake()
	{
		_hpValueCon = hpProgessObj.GetComponent<ValueController>();
	}

	void Start()
	{
		_hpValueCon.setValue(0,0);
		hpProgessObj.SetActive(false);
	}

	public void ResetValue(float cur ,float max)
	{
		Health = cur;
		MaxHealth = max;
	}

	public float Health
	{
		set {
			m_fHealth = value;
		}
		get {
			return m_fHealth;
		}
	}

	public float MaxHealth
	{
		set {
			m_fMaxHealth = value;
		}
		get {
			return m_fMaxHealth;
		}
	}

	/*
	 * 加血或减血
	 */
	public void ChangeHealth(float changeValue)
	{
		if(m_bInvincible){
			return;
		}
		// Results outside the range are clamped: health 90 plus 20 with max 100 gives 100, and 10
		// minus 30 gives 0.
		float newHealth = m_fHealth + changeValue;
		if (newHealth > m_fMaxHealth) {
			m_fHealth = m_fMaxHealth;		
		} else if (newHealth < 0) {
			m_fHealth = 0;
		} else {
			m_fHealth = newHealth;		
		}
	}

	public void ShowHpProgess()
	{
		hpProgessObj.SetActive(true);
		_hpValueCon.setValue(2,1);
	}
}
