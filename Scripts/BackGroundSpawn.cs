/*
 * Spawns one background prefab, picked at random from a pool chosen by
 * StageManager.stage_difficulty, at this spawner's position. It then removes the spawner object,
 * so this happens once per spawner.
 */
using UnityEngine;

public class BackGroundSpawn : MonoBehaviour {

	public GameObject[] backgrounds_easy;
	public GameObject[] backgrounds_expert;
	public GameObject[] backgrounds_super;

    // Use this for initialization
    void Start () {
		// "expart" draws from backgrounds_expert and "super" from backgrounds_super; every other
		// key, unknown ones included, draws from backgrounds_easy. Integer Random.Range excludes
		// its upper bound, so a 3-element pool yields index 0, 1 or 2.
		switch (StageManager.stage_difficulty) {

		case "menu":
			Instantiate (backgrounds_easy [Random.Range (0, backgrounds_easy.Length)], gameObject.transform.position, Quaternion.identity);
			break;

		case "practice":
			Instantiate (backgrounds_easy [Random.Range (0, backgrounds_easy.Length)], gameObject.transform.position, Quaternion.identity);
			break;

		case "easy":
			Instantiate (backgrounds_easy [Random.Range (0, backgrounds_easy.Length)], gameObject.transform.position, Quaternion.identity);
			break;

		case "normal":
			Instantiate (backgrounds_easy [Random.Range (0, backgrounds_easy.Length)], gameObject.transform.position, Quaternion.identity);
			break;

		case "expart":
			Instantiate (backgrounds_expert [Random.Range (0, backgrounds_expert.Length)], gameObject.transform.position, Quaternion.identity);
			break;

		case "super":
			Instantiate (backgrounds_super [Random.Range (0,backgrounds_super.Length)],gameObject.transform.position,Quaternion.identity);
			break;

		default:
			Instantiate (backgrounds_easy [Random.Range (0, backgrounds_easy.Length)], gameObject.transform.position, Quaternion.identity);
			break;
		}
		// The whole spawner object is destroyed, not just this component, once its background is
		// placed.
		Destroy(gameObject);
	}
}
