using UnityEngine;

/// <summary>
/// Title scene: creates the player's hash on the first launch; a stored hash is never replaced.
/// </summary>
public class CreateMyHash : MonoBehaviour {

	void Awake () {
		if(!Crypt.HasKey("myHash")){
			int a = UnityEngine.Random.Range(11111111,99999999);
			int b = UnityEngine.Random.Range(11111111,99999999);
			Crypt.SetString("myHash",a.ToString() + b.ToString());
		}
	}
}
