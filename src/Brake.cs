/*
 * Tags itself BRAKE at construction and keeps every inherited do-nothing handler.
 */
using UnityEngine;

public class Brake : BaseState {
	public Brake() {
		name = BRAKE;
	}

}
