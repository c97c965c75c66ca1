/*
 * Spawns a randomly chosen splinter prefab at a given point and sets its velocity. It then spins
 * the splinter with torque equal to its speed, so faster splinters turn harder.
 */
using UnityEngine;

namespace Splinter
{
	public class Kaizen_HaidenRoof_SplinterGenerator : MonoBehaviour
	{
		public 	GameObject[] 	m_pFSplinters;
		
		private void Start()
		{
		
		}
		private void Update()
		{
		
		}
	
		// Instantiate and throw a splinter piece hit by a cloud.
		public void ProjectSplinter(Vector3 a_StartPos, Vector2 a_Velocity)
		{
			int iVariance = Random.Range(0, m_pFSplinters.Length);
		
			GameObject gOObject = GameObject.Instantiate(m_pFSplinters[iVariance], a_StartPos, Quaternion.identity) as GameObject;
			gOObject.GetComponent<Rigidbody2D>().velocity = a_Velocity;
			gOObject.GetComponent<Rigidbody2D>().AddTorque(a_Velocity.magnitude);			
		}	
	}
}
