/*
 * Sets a horizontal scale for BackGround at Start, based on the screen's reduced aspect ratio.
 * GetAspectRatio divides width and height by their greatest common divisor to build a "w:h"
 * string. A switch then maps known strings to x scales, keeping y and z. Any ratio not listed gets
 * the same value as 2:3.
 */
using UnityEngine;
using System.Linq;

public class ResolutionManager : MonoBehaviour {

	public GameObject BackGround;
	
	private void Start()
	{
		
		var aspect = GetAspectRatio(Screen.width, Screen.height);
		Debug.Log("Aspect ratio : " + aspect);
		// Only exact reduced ratios match, so a resolution that reduces to an unlisted string
		// takes the default scale.
		switch(aspect)
		{
		case "2:3":
			BackGround.transform.localScale = new Vector3(1.017f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "569:854":
			BackGround.transform.localScale = new Vector3(1.017f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "641:854":
			BackGround.transform.localScale = new Vector3(1.13f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "3:4":
			BackGround.transform.localScale = new Vector3(1.13f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "479:852":
			BackGround.transform.localScale = new Vector3(0.7348351f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "9:16":
			BackGround.transform.localScale = new Vector3(0.86445f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "240:427":
			BackGround.transform.localScale = new Vector3(0.86445f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "40:71":
			BackGround.transform.localScale = new Vector3(0.7348351f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "3:5":
			BackGround.transform.localScale = new Vector3(0.9076725f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "267:427":
			BackGround.transform.localScale = new Vector3(0.9417102f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "16:10":
			BackGround.transform.localScale = new Vector3(0.9417102f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "499:852":
			BackGround.transform.localScale = new Vector3(0.9f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		case "533:852":
			BackGround.transform.localScale = new Vector3(0.85f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		default:
			BackGround.transform.localScale = new Vector3(1.017f, BackGround.transform.localScale.y,BackGround.transform.localScale.z);
			break;
		}
		
		
	}
	
	/// <summary>
	/// Example: 1080x1920 has divisor 120, giving "9:16", and 768x1024 gives "3:4". Width comes
	/// first, so 1920x1080 yields "16:9", which is not listed and falls to default.
	/// </summary>
	private string GetAspectRatio(int a, int b)
	{
		var greatestCommonDivider = GetGreatestDivider(a, b);
		
		return string.Concat(a / greatestCommonDivider, ":", b / greatestCommonDivider);
	}
	
	/// <summary>
	/// Euclid's algorithm replaces (a, b) with (b, a mod b) until b is 0. For example, (1080, 1920)
	/// → (1920, 1080) → (1080, 840) → (840, 240) → (240, 120) → (120, 0), which returns 120.
	/// </summary>
	private int GetGreatestDivider(int a, int b)
	{
		int temp;
		
		while (b != 0)
		{
			temp = a % b;
			
			a = b;
			b = temp;
		}
		
		return a;
	}
	
}
