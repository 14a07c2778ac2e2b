using UnityEngine;

/// <summary>
/// One trail pass on a menuTrailPass page: the route's name and its stars, lit as menuBestRun lights
/// them.
/// </summary>
public class trailPass : MonoBehaviour {
	public TextMesh _trailID;
	public TextMesh _trailIDHighlight;
	public GameObject[] _stars;

	public void setTrailInfo(trail_route trailInfo){
		_trailID.text = trailInfo.trailName;
		_trailIDHighlight.text = trailInfo.trailName;

		for(int i = 0; i < _stars.Length; i++){
			_stars[i].SetActiveRecursively(trailInfo.playerStars >= i);
		}
	}
}
