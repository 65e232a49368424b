/*
 * Writes a point count into the sibling DynamicLocalizedUILabel, cached in Awake, as the POINTS
 * parameter of the "SetVIPPoints" term.
 */
using UnityEngine;

namespace CalvaLio
{	
	/// <summary>
	/// RequireComponent makes Unity add the label, so the GetComponent lookup in Awake finds it.
	/// </summary>
	[RequireComponent(typeof(DynamicLocalizedUILabel))]
	public class LoyaltyPointLabel : MonoBehaviour
	{
		DynamicLocalizedUILabel dynamicLocalizeUILabel;

		void Awake()
		{
			dynamicLocalizeUILabel = GetComponent<DynamicLocalizedUILabel>();
		}
		
		public void SetVIPPoints(int points)
		{
			dynamicLocalizeUILabel.SetTextFromTerm(new I2.Loc.LocalizationParamsManager.ParamValue("POINTS", points.ToString()), "SetVIPPoints");
		}
	}
}
