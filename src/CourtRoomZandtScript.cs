/*
 * Empty subclass, so all of its behaviour is inherited from ObjectInteractive.
 */
using UnityEngine;

public class CourtRoomZandtScript : ObjectInteractive
{
}
