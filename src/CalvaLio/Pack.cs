/*
 * Declares BundleOffer and CharacterOffer, two components whose Start and Update bodies are empty,
 * so neither acts at runtime.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{
	public class BundleOffer : MonoBehaviour
	{
		void Start ()
		{
			
		}
		
		void Update ()
		{
			
		}
	}

	public class CharacterOffer : MonoBehaviour
	{
		void Start () {
			
		}
		
		void Update () {
			
		}
	}
   
}
