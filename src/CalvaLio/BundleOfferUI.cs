/*
 * Component whose Start and Update bodies are empty, so attaching it adds no runtime behaviour.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{	
	public class BundleOfferUI: MonoBehaviour
	{
		void Start () {
			
		}
		
		void Update () {
			
		}
	}
}
