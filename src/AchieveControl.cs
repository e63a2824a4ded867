/*
 * Fills an achievement screen once at start. For each of twelve slots it compares a counter from
 * Game.control with the matching achieveTarget entry. While the counter is below target it shows
 * whole-number progress as a percentage; otherwise it hides that text and reveals the slot's star.
 * achieveTarget, achievePercent and achieveStar are parallel arrays, so each needs at least twelve
 * entries in the same slot order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class AchieveControl : MonoBehaviour {
	public int[] achieveTarget;
	public Text[] achievePercent;
	public Image[] achieveStar;
	// Use this for initialization
	void Start () {
		// Slot 0 counts all six purchased bonus items together rather than any single one.
		int totalBonus = Game.control.addBomb + Game.control.addEnergy + Game.control.addHamer + Game.control.addHot + Game.control.addNet + Game.control.addShield;
		if(totalBonus < achieveTarget[0]){
			// Integer division truncates, so 7 bonuses against a target of 20 gives 700/20 = 35,
			// shown as "35%". It never shows 100, because reaching the target takes the else
			// branch.
			achievePercent[0].text = (100*totalBonus/achieveTarget[0]) + "%"; 
		}else{
			achievePercent[0].gameObject.SetActive(false);
			// Reaching or passing a target turns the star on, and nothing here turns it back off.
			achieveStar[0].gameObject.SetActive(true);
		}
		if(Game.control.comboGod < achieveTarget[1]){
			achievePercent[1].text = (100*Game.control.comboGod/achieveTarget[1]) + "%";
		}else{
			achievePercent[1].gameObject.SetActive(false);
			achieveStar[1].gameObject.SetActive(true);
		}
		if(Game.control.addicted < achieveTarget[2]){
			achievePercent[2].text = (100*Game.control.addicted/achieveTarget[2]) + "%";
		}else{
			achievePercent[2].gameObject.SetActive(false);
			achieveStar[2].gameObject.SetActive(true);
		}
		if(Game.control.highScore < achieveTarget[3]){
			achievePercent[3].text = (100*Game.control.highScore/achieveTarget[3]) + "%";
		}else{
			achievePercent[3].gameObject.SetActive(false);
			achieveStar[3].gameObject.SetActive(true);
		}
		// Slots 4 and 5 test the same sghMaster counter against two targets. With sghMaster 15 and
		// targets 10 and 30, slot 4 shows a star and slot 5 shows "50%".
		if(Game.control.sghMaster < achieveTarget[4]){
			achievePercent[4].text = (100*Game.control.sghMaster/achieveTarget[4])+ "%";	
		}else{
			achievePercent[4].gameObject.SetActive(false);
			achieveStar[4].gameObject.SetActive(true);
		}
		if(Game.control.sghMaster < achieveTarget[5]){
			achievePercent[5].text = (100*Game.control.sghMaster/achieveTarget[5])+ "%";	
		}else{
			achievePercent[5].gameObject.SetActive(false);
			achieveStar[5].gameObject.SetActive(true);
		}
		if(Game.control.perfectPerson < achieveTarget[6]){
			achievePercent[6].text = (100*Game.control.perfectPerson/achieveTarget[6])+ "%";	
		}else{
			achievePercent[6].gameObject.SetActive(false);
			achieveStar[6].gameObject.SetActive(true);
		}
		if(Game.control.theCleaner < achieveTarget[7]){
			achievePercent[7].text = (100*Game.control.theCleaner/achieveTarget[7])+ "%";	
		}else{
			achievePercent[7].gameObject.SetActive(false);
			achieveStar[7].gameObject.SetActive(true);
		}
		if(Game.control.rotoBoss1st < achieveTarget[8]){
			achievePercent[8].text = (100*Game.control.rotoBoss1st/achieveTarget[8])+ "%";	
		}else{
			achievePercent[8].gameObject.SetActive(false);
			achieveStar[8].gameObject.SetActive(true);
		}
		if(Game.control.rotoBoss2nd < achieveTarget[9]){
			achievePercent[9].text = (100*Game.control.rotoBoss2nd/achieveTarget[9])+ "%";	
		}else{
			achievePercent[9].gameObject.SetActive(false);
			achieveStar[9].gameObject.SetActive(true);
		}
		if(Game.control.rotoBoss3rd < achieveTarget[10]){
			achievePercent[10].text = (100*Game.control.rotoBoss3rd/achieveTarget[10])+ "%";	
		}else{
			achievePercent[10].gameObject.SetActive(false);
			achieveStar[10].gameObject.SetActive(true);
		}
		if(Game.control.rotoBoss4th < achieveTarget[11]){
			achievePercent[11].text = (100*Game.control.rotoBoss4th/achieveTarget[11])+ "%";	
		}else{
			achievePercent[11].gameObject.SetActive(false);
			achieveStar[11].gameObject.SetActive(true);
		}
	}
}
