/*
 * Sets the AudioSource volume to its starting volume times the saved AudioVolume preference, which
 * defaults to 1.
 */
using UnityEngine;

namespace ZALVITIA {
	public class AudioVolume : MonoBehaviour {
	
		private float m_initalVol ;
		
		private void Awake(){
			if(GetComponent<AudioSource>())
            m_initalVol = GetComponent<AudioSource>().volume;
			
			updateVolume();
		}
			
		/// <summary>
		/// Scaling the stored starting value rather than the current volume keeps repeated calls
		/// from compounding: a start of 0.5 at preference 0.6 always gives 0.3.
		/// </summary>
		public void updateVolume(){
			if(GetComponent<AudioSource>())
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("AudioVolume",1) * m_initalVol;
		}
	}
}
