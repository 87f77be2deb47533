/*
 * Both handlers have empty bodies, so examining or interacting here queues no response.
 */
using UnityEngine;

public class RQShip2Script : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){

	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){

	}
}
