/*
 * Drives a loading indicator. Update spins the wheel by grados degrees around Z each frame, and a
 * self-restarting coroutine advances the pepper sprite through animacion every tiempoPepper
 * seconds, wrapping back to the first frame after the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Image wheel;
	private int index;
	public Image pepper;
	public List<Sprite> animacion;
    public float grados = 1f;
    public float tiempoPepper = 0.5f;

    void Start() {
		StartCoroutine (AnimacionPepper ());
    }

    void Update() {
        wheel.transform.Rotate(new Vector3(0, 0, grados));
        if (wheel.transform.rotation.z > 360f) {
            wheel.transform.Rotate(Vector3.zero);
        }
    }

	IEnumerator AnimacionPepper() {
		yield return new WaitForSeconds (tiempoPepper);

		index++;

		if (index == animacion.Count) {
			index = 0;
		}

		pepper.sprite = animacion [index];

		StartCoroutine (AnimacionPepper ());
	}
}
