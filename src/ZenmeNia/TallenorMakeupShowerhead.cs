using System;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A shower head: while it runs, its water goes straight out along its forward axis, and each
	/// frame that the water meets a collider OnShowerCollision gets the place it hit.
	/// </summary>
	public class TallenorMakeupShowerhead : MonoBehaviour
	{
		public Action<Bounds> OnShowerCollision;

		private bool m_Running;
		public bool ShowerIsRunning { get { return m_Running; } }

		public void ShowerStart()
		{
			m_Running = true;
		}

		public void ShowerEnd()
		{
			m_Running = false;
		}

		void Update()
		{
			RaycastHit hit;
			if (m_Running && OnShowerCollision != null && Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
			{
				OnShowerCollision(new Bounds(hit.point, Vector3.zero));
			}
		}
	}
}
