/*
 * Shows a boss damage popup. init fills the name and damage labels, plays the BossDrop animation
 * and starts DestroyAll. Once the clip's length has elapsed, DestroyAll destroys the view and then
 * this model's object.
 */
using UnityEngine;
using System.Collections;

public class M_BossDrop : ModelBase 
{
	public V_BossDrop Viewer;
	public C_BossDrop Controler;
	public void init(string Damage, string Name)
	{
		Viewer.PlayerName.text = Name + string.Empty;
		Viewer.BossDamage.text = Damage + string.Empty;
		StartCoroutine(DestroyAll());
		Viewer.BossDrop.Play();
	}
	public IEnumerator DestroyAll()
	{
		yield return new WaitForSeconds(Viewer.BossDrop.clip.length);
		Destroy(Viewer.gameObject);
		Destroy(gameObject);
	}
}
