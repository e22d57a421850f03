/*
 * Keeps an energy level from 0 to 100 on a slider: each frame CalledUpdate drains it while the
 * caller asks to consume, refills it otherwise, and returns whether consuming went ahead.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour {
	
	public dfSlider energySlider;
	private float energy;
	
	// in seconds
	private float regenerationRate;

	// in seconds
	private float consumptionRate;
	
	private float minValueToConsume = 2.0f; // 2%

	private float timeToRecover;
	private float timeToRecoverCrit = 0.45f;

	void Start () {
		energy = 100.0f;

		// Both rates are seconds for a full 0-to-100 change, and endurance moves them in opposite
		// directions: endurance 5 gives a 2.65 s refill and a 5.3 s drain.
		regenerationRate = 5.45f - (SkillsManager.getSKillValue(SkillsManager.SKILL_TYPE.ENDURANCE) * 2.8f / 5f);
		consumptionRate = 2.5f + (SkillsManager.getSKillValue(SkillsManager.SKILL_TYPE.ENDURANCE) * 2.8f / 5f);

		timeToRecover = 0f;

		UpdateGUI();
	}
	
	public bool CalledUpdate(bool _consume)
	{
		if(_consume == true)
		{
			// At 2 or below, consuming is refused, and refilling starts only once 0.45 s of
			// refused calls has built up.
			if(energy <= minValueToConsume)
			{
				timeToRecover += Time.deltaTime;

				if(timeToRecover >= timeToRecoverCrit) {
					Recover();
				}

				return false;
			} else
			{
				Consume();
				timeToRecover = 0f;
				return true;
			}
		} else
		{
			Recover();
			UpdateGUI();
		}
		
		return false;
	}
	
	private void UpdateGUI()
	{
		energySlider.Value = energy;
	}
	
	private void Consume()
	{
		energy = Mathf.Max(0.0f, energy - (100 * Time.deltaTime / consumptionRate));
		UpdateGUI();
	}
	
	private void Recover()
	{
		energy = Mathf.Min(100.0f, energy + (100 * Time.deltaTime / regenerationRate));
		UpdateGUI();
	}

	public void ResetEnergy()
	{
		energy = 100.0f;
		UpdateGUI();
	}
}
