/*
 * Every six seconds, hides the block text and shows the block area, then clears the flag so Update
 * starts the next wait.
 */
using UnityEngine;
using System.Collections;

public class AreaBlockCloseTimer : MonoBehaviour
{

	public GameObject BlockArea;
	public GameObject BlockText;
	public bool BlockTextBool;

	void Update()
	{
		if(BlockTextBool == false)
		{
			// Set before starting so later frames don't launch overlapping timers.
			BlockTextBool = true;
			StartCoroutine("BlockTextTimer");
		}
	}

	IEnumerator BlockTextTimer()
	{
		yield return new WaitForSeconds(6);
		BlockText.SetActive(false);
		BlockArea.SetActive(true);
		BlockTextBool = false;
	}

}
