using UnityEngine;

/**
 * GRScoreInt
 * A secure int object for saving and loading in PlayerPrefs. Replaces PlayerPrefs.SetInt/GetInt.
 * Uses an obfuscator key in order to
 * remove the plain text save string from the PlayerPrefs storage.
 */
public class GRScoreInt {
	/** obfuscated score int */
	private int _n;
	/** obfuscated counter for tracking different scores */
	private int _counter;
	/** obfuscator key */
	private int _zK;
	/** bool to track whether we have submitted our score */
	private bool _submitted;
	
	/** object constructor */
	public GRScoreInt() {
		// Each instance gets its own random key in 0..99999998, since the int overload of
		// Random.Range excludes the upper bound. Values are held as value XOR key, so a stored 0
		// equals the key itself.
		_zK = Random.Range(0,99999999);
		_n = 0 ^ _zK;
		_counter = 0 ^ _zK;
		_submitted = false;
	}
	
	/** getter for obfuscated score int */
	public int score {
		// XOR with the same key twice gives back the value. Example: key 5 and score 3 are held as
		// 6, and 6 ^ 5 = 3.
		get { return _n ^ _zK; }
		set { _n = value ^ _zK; _submitted = false; }
	}
	
	/** getter for obfuscated counter */
	public int counter {
		get { return _counter ^ _zK; }
		set { _counter = value ^ _zK; _submitted = false; }
	}
	
	/** getter for submitted bool */
	public bool submitted {
		get { return _submitted; }
		set { _submitted = value; }
	}
	
	/** saves score to PlayerPrefs */
	public void Save(string prefStr) {
		// Writes the held values together with their key. Recover must read the same four suffixed
		// names, or the getters decode with the wrong key.
		PlayerPrefs.SetInt(GRHash.GetHash(prefStr), _n);
		PlayerPrefs.SetInt(GRHash.GetHash(prefStr+"count"), _counter);
		PlayerPrefs.SetInt(GRHash.GetHash(prefStr+"key"), _zK);
		PlayerPrefs.SetInt(GRHash.GetHash(prefStr+"submit"), _submitted == true ? 1 : 0);
	}
	
	/** recovers an obfuscated score from PlayerPrefs */
	public void Recover(string prefStr) {
		_n = PlayerPrefs.GetInt(GRHash.GetHash(prefStr));
		_counter = PlayerPrefs.GetInt(GRHash.GetHash(prefStr+"count"));
		_zK = PlayerPrefs.GetInt(GRHash.GetHash(prefStr+"key"));
		_submitted = PlayerPrefs.GetInt(GRHash.GetHash(prefStr+"submit")) == 0 ? false : true;
	}
	
	/** static function for fetching a stored score, returns null if not found */
	public static GRScoreInt Get(string prefStr) {
		// Only the base name is checked. A missing suffixed entry reads back as 0.
		if (PlayerPrefs.HasKey(GRHash.GetHash(prefStr))) {
			GRScoreInt g = new GRScoreInt();
			g.Recover(prefStr);
			return g;
		}
		return null;
	}
}
