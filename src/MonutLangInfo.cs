using UnityEngine;

/// <summary>
/// Carries two inspector-serialized strings; its Start and Update do nothing.
/// </summary>
public class MonutLangInfo : MonoBehaviour {
    public string trigger_radius = string.Empty;
    public string mount_id = string.Empty;
	// Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
	}
}
