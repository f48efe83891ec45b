/*
 * Contract for drawing onto a given GameObject and returning a GameObject.
 */
using UnityEngine;


public interface IDrawable {
	GameObject Draw (GameObject onObject);
}
