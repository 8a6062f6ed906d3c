// Stand-in for the skid-mark trail renderer plug-in: nothing is drawn; it keeps whether a trail is being laid.
using UnityEngine;

namespace Trails
{
	public class TrailEmitter : MonoBehaviour {
		public bool Active;
		public void NewTrail() { Active = true; }
		public void EndTrail() { Active = false; }
	}
}
