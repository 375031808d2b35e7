/*
 * Opens the configured url through Application.OpenURL when Open is called, for example from a
 * button.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

	public string url;

	public void Open () {
		Application.OpenURL (url);
	}
}
