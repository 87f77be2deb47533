/*
 * Finds a route between walkways in a 2D scene and turns it into points to walk through. The
 * constructor links each pair of walkways whose renderer bounds intersect, keyed by the number
 * parsed from each name. It then lists the cycle-free routes that start at each walkway in
 * allPossibleConnections. A path request picks the shortest stored route holding both ends, orders
 * its walkways by following links from the start, and finds an overlap point for each consecutive
 * pair, snapped onto a poly walkway. Renderer bounds are cached by object name, and the zero
 * vector marks "no point found" throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class WalkingPath {

	/// <summary>
	/// This is the caller's list itself, not a copy. Its Count bounds the traversal depth and
	/// decides whether WalkwayInPosition refills the bounds cache.
	/// </summary>
	List<GameObject> walkways;
	/// <summary>
	/// Adjacency map from a walkway number to the numbers of the walkways whose bounds intersect
	/// it; it is filled once, in the constructor.
	/// </summary>
	Dictionary<int, List<int>> walkwaysAndTheirConnections = new Dictionary<int, List<int>>();
	/// <summary>
	/// Each entry is a route prefix produced by TraverseTreeNew, and ShortestPossibleConnection
	/// searches these.
	/// </summary>
	List<List<int>>allPossibleConnections = new List<List<int>>(); //hold all the possible connections as lists of walkway numbers
	/// <summary>
	/// The flag is set false only at the end of CalculateAllConnectionsNew; while it is true,
	/// GetPathForWalkwaysStartAndEnd returns null.
	/// </summary>
	public bool stillBuilding; //switch to true to turn this algorithm off
	/// <summary>
	/// Cache for WalkwayForNo, in which null lookups are stored too.
	/// </summary>
	Dictionary<int, GameObject> walkwayNoToObj = new Dictionary<int, GameObject>();
	/// <summary>
	/// Renderer bounds keyed by object name, created lazily and shared by the overlap and position
	/// checks; bounds are read once, so a walkway that moves later keeps its old box.
	/// </summary>
	Dictionary<string, Bounds> walkwaynameToBounds;

	/// <summary>
	/// Runs n² bounds tests to build the adjacency map and then builds the route list; a walkway
	/// that is null or whose name doesn't parse gets no entry.
	/// </summary>
	public WalkingPath(List<GameObject> walkways2){
		stillBuilding = true;

		walkways = walkways2;
		int walkwayCount = walkways.Count;

		GameObject parent = null;
		GameObject child = null;

		int parwno = -1;
		int chiwno = -1;

		for (int p=0;p<walkwayCount;p++){
			parent = walkways[p];
			parwno = parent != null ? GetNoForWalkwayObject(parent) : -1;
			if (parwno != -1 && parent != null){

				List<int> connections = new List<int>();
				for (int c=0;c<walkwayCount;c++){
					child = walkways[c];
					if (parent != child && child != null){

						chiwno = GetNoForWalkwayObject(child);
						// Intersecting renderer bounds count as a link, and because the test is
						// symmetric, links normally appear in both directions.
						if (chiwno != -1 && DoWalkwaysOverlapSoft(parent, child)){
							connections.Add(chiwno);
						}
					}
				}

				// When two walkways parse to the same number, the later one is stored under the
				// next free number; for example, a second 4 with 4 and 5 already taken goes to 6.
				if (!walkwaysAndTheirConnections.ContainsKey(parwno)){
					walkwaysAndTheirConnections.Add(parwno, connections);
				}
				else{
					while (walkwaysAndTheirConnections.ContainsKey(parwno)){
						parwno++;
					}
					walkwaysAndTheirConnections.Add(parwno, connections);
				}
			}
		}


		// Routes need the complete map, so they are built only after every walkway has been
		// linked.
		CalculateAllConnectionsNew();
	}

	/// <summary>
	/// Diagonal ray directions used by GetClosestPointOnPWW alongside the four axis directions.
	/// </summary>
	readonly Vector2 rightUp = new Vector2(1f, 1f),
					leftDown = new Vector2(-1f, -1f),
					leftUp = new Vector2(-1f, 1f),
					rightDown = new Vector2(1f, -1f),
					right = Vector2.right,
					down = -Vector2.up,
					up = Vector2.up,
					left = -Vector2.right;
	/// <summary>
	/// The zero vector doubles as the "no point" marker, so a real point exactly at the origin is
	/// treated as missing.
	/// </summary>
	readonly Vector3 Vector3zero = new Vector3(0f,0f,0f);
	void CalculateAllConnectionsNew(){
		stillBuilding = true;
		// This list is passed unchanged to every root, so each traversal starts with nothing
		// visited.
		List<int> alreadyVisibleOld = new List<int>();
		Dictionary<int, List<int>>.KeyCollection allParents = walkwaysAndTheirConnections.Keys;
		foreach (int p in allParents){
			// A root with no links contributes nothing.
			List<List<int>>  conn2 = TraverseTreeNew(p, alreadyVisibleOld);
			if (conn2.Count > 0)
				allPossibleConnections.AddRange(conn2);
		}

		stillBuilding = false;
	}

	/// <summary>
	/// Depth-first enumeration: it returns the visited path extended by node, then every longer
	/// path through node's links, skipping walkways already on the path. For example, with links
	/// 1–2 and 2–3 it yields [1], [1,2] and [1,2,3] from 1. A node with an empty link list returns
	/// an empty list, even as the last step.
	/// </summary>
	List<List<int>> TraverseTreeNew(int node, List<int> alreadyVisitedOld){
		stillBuilding = true;
		List<List<int>> st = new List<List<int>>(); //return value

		// The cap of three times the walkway count limits the recursion, and a number that isn't
		// in the map ends the branch.
		if (alreadyVisitedOld.Count < 3*walkways.Count && walkwaysAndTheirConnections.ContainsKey(node)){
			List<int> children = walkwaysAndTheirConnections[node];
			if (children.Count > 0 && !alreadyVisitedOld.Contains(node)){
				// Each level gets a fresh copy, so sibling branches never share one visited list
				// and each returned route is its own list.
				List<int> alreadyVisitedNew = new List<int>(alreadyVisitedOld);
				alreadyVisitedNew.Add(node);
				st.Add(alreadyVisitedNew);

				int co = children.Count;
				for (int c=0; c<co; c++){
					int child = children[c];
					if (walkwaysAndTheirConnections.ContainsKey(child)){
						List<List<int>> st2 = TraverseTreeNew(child, alreadyVisitedNew);
						st.AddRange(st2);
					}
				}
			}
		}
		return st;
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException for a number that isn't a key; a null or empty entry
	/// yields a new empty list.
	/// </summary>
	List<int> GetChildrenOfNode(int node){
		List<int> ret = walkwaysAndTheirConnections[node];
		if (ret != null && ret.Count > 0)
			return ret;

		return new List<int>();
	}

	public void DisplayAllPossibleConnections(){

	}

	/// <summary>
	/// Drops consecutive repeats within each route, so [3,3,5,3] becomes [3,5,3]; repeats that
	/// aren't adjacent stay.
	/// </summary>
	void CleanAllPossibleConnections(){
		List<List<int>> temp = new List<List<int>>();
		foreach (List<int> l in allPossibleConnections){
			List<int> temp8 = new List<int>();
			int prev = -1;
			foreach (int c3 in l){
				if (c3 != prev){
					temp8.Add(c3);
					prev = c3;
				}
			}
			temp.Add(temp8);
		}
		allPossibleConnections = temp;
	}

	/// <summary>
	/// Returns the shortest stored route that contains both walkway numbers, or an empty list when
	/// no route does.
	/// </summary>
	List<int> ShortestPossibleConnection(GameObject startWW, GameObject endWW){
		if (allPossibleConnections.Count == 0)
			return new List<int>();

		List<int> shortestPossibleConnection = null;
		List<int> currentPossibleConnection = null;

		// A name that doesn't parse gives -1, which no route contains, so the result is then
		// empty.
		int startWWno = GetNoForWalkwayObject(startWW);
		int endWWno = GetNoForWalkwayObject(endWW);

		int nC = allPossibleConnections.Count;
		for (int c=0; c<nC; c++){
			currentPossibleConnection = allPossibleConnections[c];

			// Only routes no longer than the current best are tested, and ties go to the later
			// route. For example, with a best of length 4, a later length-3 route holding both
			// ends replaces it, while a length-5 route is skipped.
			if (shortestPossibleConnection == null || ((currentPossibleConnection.Count <= shortestPossibleConnection.Count) || (shortestPossibleConnection.Count == 0))){
				if (currentPossibleConnection.Contains(startWWno) && currentPossibleConnection.Contains(endWWno)){
					shortestPossibleConnection = currentPossibleConnection;
				}
			}
		}

		if (shortestPossibleConnection== null)
			shortestPossibleConnection = new List<int>();

		return shortestPossibleConnection;
	}

	/// <summary>
	/// Gets the walkway number from the walkway name.
	/// </summary>
	/// <returns>The walkway number from the walkway name.</returns>
	/// <param name="ww">the Walkway object.</param>
	public int GetNoForWalkwayObject(GameObject ww){
		// Reads the text after the first seven characters, so "Walkway12" gives 12, matching the
		// names WalkwayForNo looks up. A name shorter than eight characters, or with a tail that
		// doesn't parse as an integer, gives -1.
		string wName = ww.name;
		int wNameLength = wName.Length;
		if (wNameLength < 8)
			return -1;//well something is wrong

		int walkNo = -1;
		if (int.TryParse(wName.Substring(7,wNameLength - 7), out walkNo)){
			return walkNo;
		}
		else{
			return -1;
		}
	}

	//-------------------------------
	//------------------------------- Returns -> a List of Path Fragments: consisting of a final position Vector3, and possibly the Walkway it was found on
	//-------------------------------
	public List<PathFragment> GetPathForWalkwaysStartAndEnd(GameObject startWW, GameObject endWW, List<GameObject> polyWalkways, Vector3 startPoint, Vector3 endPoint){
		// Routes are read from allPossibleConnections, so nothing is returned until that list is
		// built.
		if (stillBuilding)
			return null;

		List<PathFragment>   pathToReturn  = new List<PathFragment>(); 

		// Identical or missing ends yield one fragment at the zero vector with no walkway.
		if (startWW == endWW
		    || startWW == null
		    || endWW == null){
			PathFragment tempPathFragem  = new PathFragment(Vector3zero, null);
			pathToReturn.Add(tempPathFragem);
			return pathToReturn;
		}

		// The route only fixes which walkways may be used; the order comes from the loop below.
		List<int> shortestPossibleConnection = ShortestPossibleConnection(startWW, endWW);

		if (shortestPossibleConnection.Count > 0){
			int currentWalkNo = GetNoForWalkwayObject(startWW);
			int endWalkNo = GetNoForWalkwayObject(endWW);

			if (currentWalkNo != -1 && endWalkNo != -1){
				//--------
				//-------- currentWalkNo  and endWalkNo MUST both be valid walkway numbers from now on
				//--------

				List<int> connectedWalkways = new List<int>();
				connectedWalkways.Add(currentWalkNo);

				// Repeatedly scans the route for a walkway not yet taken that links to the current
				// one, and steps onto it; this relies on the route linking start to end through
				// its own members. For example, route [1,3,2] from 1 to 3 with links 1–2 and 2–3
				// takes 2 on the first scan and 3 on the second, giving [1,2,3].
				while (currentWalkNo != endWalkNo){
					int sCount = shortestPossibleConnection.Count;
					for (int i=0; i<sCount; i++){
						int ci = shortestPossibleConnection[i];
						// ConnectionExistsBetweenTwoWalkways indexes both numbers, so every route
						// member must be a key of the map.
						if (!connectedWalkways.Contains(ci) && ConnectionExistsBetweenTwoWalkways(currentWalkNo, ci)){
							currentWalkNo = ci;
							connectedWalkways.Add(ci);
						}
					}
				}

				// Every distance below is measured from startPoint, which stays fixed across the
				// loop.
				Vector3 overlapPoint = startPoint;

				//connectedWalkways now has a successful connection
				int maxI = connectedWalkways.Count;
				// The loop starts at 1 because each fragment belongs to a pair: the walkway
				// reached and the one before it.
				for (int i=1; i<maxI; i++){
					PathFragment tempPathFragem  = new PathFragment(Vector3zero, null);

					GameObject ww1 = WalkwayForNo(connectedWalkways[i-1]);
					GameObject ww2 = WalkwayForNo(connectedWalkways[i]);

					Vector3 vec1 = Vector3zero;
					Vector3 vec2 = Vector3zero;

					if (ww1 != null && ww2 != null){
						// Overlap point found by scanning the next walkway against the previous
						// one; zero means none was found.
						Vector3 pathPos = WalkwayOverlapPoint(ww2, ww1, polyWalkways);
						if (pathPos != Vector3zero){
							vec1 = pathPos;
						}

						// The same search runs the other way, and if both searches succeed the
						// point becomes their midpoint.
						Vector3 pathPosTwo = WalkwayOverlapPoint(ww1, ww2, polyWalkways);
						if (pathPosTwo != Vector3zero && vec1 == Vector3zero){
							vec1 = pathPosTwo;
						}
						if (pathPosTwo != Vector3zero && pathPos != Vector3zero){
							vec1 = new Vector3((pathPosTwo.x + pathPos.x)*0.5f, (pathPosTwo.y + pathPos.y)*0.5f, (pathPosTwo.z + pathPos.z)*0.5f);
						}
						// vec2 is the candidate that is actually stored, and it defaults to the
						// combined point.
						vec2 = vec1;

						// When the two searches land more than 0.2 apart, the candidate nearest
						// startPoint is used instead; 200 marks a distance that wasn't computed.
						if (Vector3.Distance(pathPos, pathPosTwo) > 0.2f){
							float bestDis = 200;

							float distOne = 200;
							float distTwo = 200;
							float distThree  = 200;

							for (int j=1;j<=3;j++){
								if (j==1 && pathPosTwo != Vector3zero)
									distOne = Vector3.Distance(overlapPoint, pathPosTwo);
								else if (j==2 && pathPos != Vector3zero)
									distTwo = Vector3.Distance(overlapPoint, pathPos);
								else if (j==3 && vec1 != Vector3zero)
									distThree = Vector3.Distance(overlapPoint, vec1);
							}

							// The first valid distance is taken outright, and later ones replace
							// it only when smaller. For example, distances 1.5, 0.8 and 1.0 select
							// pathPos at 0.8.
							for (int j=1;j<=3;j++){
								if (j==1 && distOne < 200){
									bestDis = distOne;
									vec2 = pathPosTwo;
								}
								else if (j==2 && distTwo < 200  
								         && distTwo < bestDis){
									bestDis = distTwo;
									vec2 = pathPos;
								}
								else if (j==3 && distThree < 200 
								         && distThree < bestDis){
									bestDis = distThree;
									vec2 = vec1;
								}
							}

							// A winner that differs from the combined point in both x and y is
							// pulled halfway back toward it; if it differs in only one axis, it
							// stays.
							if (vec2.x != vec1.x && vec2.y != vec1.y){
								vec2 = new Vector3((vec2.x+ vec1.x)*0.5f, (vec2.y + vec1.y)*0.5f, (vec2.z + vec1.z)*0.5f);
							}
						}

						// The point is moved onto a poly walkway, and a zero result drops the
						// fragment instead of adding a point at the origin.
						vec2 = GetClosestPointOnPWW(vec2, polyWalkways);


						tempPathFragem  = new PathFragment(vec2, ww2);
						if (vec2 != Vector3zero){
							pathToReturn.Add(tempPathFragem);
						}

					}
				}
			}
		}
		return pathToReturn;
	}

	/// <summary>
	/// Returns the closest point on polyWalkways for the given end position.
	/// If there are no polyWalkways, the end position is returned unchanged.
	/// </summary>
	/// <returns>The closest point on the polyWalkways.</returns>
	/// <param name="endVector">End vector.</param>
	/// <param name="polyWalkways">Poly walkways.</param>
	public Vector3 GetClosestPointOnPWWForEndVector(Vector3 endVector, List<GameObject> polyWalkways){
		Vector3 ret = endVector;
		if (polyWalkways != null && polyWalkways.Count > 0){
			ret = GetClosestPointOnPWW(endVector, polyWalkways);
		}
		return ret;
	}

	/// <summary>
	/// Keeps the point if a poly walkway's Collider2D contains it. Otherwise it casts eight rays of
	/// length 10 and takes the nearest hit that lies inside some walkway's bounds. With no poly
	/// walkways or no valid hit, the input comes back unchanged.
	/// </summary>
	public Vector3 GetClosestPointOnPWW(Vector3 currentPoint, List<GameObject> polyWalkways){
		int ilen = polyWalkways != null ? polyWalkways.Count : 0;
		if (polyWalkways != null && ilen > 0){
			Vector3 fPoint = currentPoint;
			bool validBest = false;
			// The starting best of 40 exceeds the ray length, so any accepted hit beats it.
			float bestDis = 40;
			Vector2 pos = new Vector2(currentPoint.x, currentPoint.y);

			bool foundDef = false;
			for (int i=0; i<ilen; i++){
				GameObject pw = polyWalkways[i];

				// Once a definitive point is found, the remaining poly walkways are skipped.
				if (!foundDef && pw != null){
					if (pw.GetComponent<Collider2D>().OverlapPoint(pos)){
						foundDef = true;
						fPoint.x = pos.x;
						fPoint.y = pos.y;
						bestDis = 0;
						validBest = true;
					}
					else
					{
						LayerMask oMask;
						oMask = new LayerMask();
						// The rays hit only colliders on the layers of this fixed mask, whichever
						// poly walkway is being checked.
						oMask.value = 512;
						{
							for (int l=0;l<8;l++){
								Vector2 direction;
								switch (l){
								case 0:
									direction = Vector2.down;
									break;
								case 1:
									direction = Vector2.up;
									break;
								case 2:
									direction = Vector2.right;
									break;
								case 3:
									direction = Vector2.left;
									break;
								case 4:
									direction = rightUp;
									break;
								case 5:
									direction = rightDown;
									break;
								case 6:
									direction = leftUp;
									break;
								case 7:
									direction = leftDown;
									break;
								default:
									direction = Vector2.up;
									break;
								}
								
								RaycastHit2D oRay = Physics2D.Raycast(pos, direction, 10, oMask);
								if (oRay.collider != null && !foundDef){
									Vector2 pointHit = oRay.point;
									float currentDis = Vector2.Distance(pointHit, pos);
									
									// A hit closer than 0.01 counts as lying on the edge and ends
									// the search.
									if (currentDis < bestDis
									    || Mathf.Abs(currentDis) < 0.01f){
										
										// Hits outside every walkway's bounds are ignored, even
										// when they are the nearest.
										if (WalkwayInPosition(pointHit)){
											fPoint.x = pointHit.x;
											fPoint.y = pointHit.y;
											
											validBest = true;
											bestDis = currentDis;

											if (Mathf.Abs(currentDis) < 0.01f){
												foundDef = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Only x and y are replaced; z keeps the input's value.
			if (validBest)
				currentPoint = fPoint;
		}
		return currentPoint;
	}

	/// <summary>
	/// Walkways the in position.
	/// </summary>
	/// <returns><c>true</c>, if the Walkway object is in position is true, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	private bool WalkwayInPosition(Vector2 pos){
		// Tests pos against walkway bounds with strict inequalities, so a point exactly on an edge
		// counts as outside.
		GameObject walk = null;
		int wCount = walkways.Count;

		// The slow branch reads each walkway and fills the name cache as it goes. It can return on
		// the first hit, leaving the cache partial for a later call to complete. Once the cache
		// holds as many names as there are walkways, only cached bounds are checked.
		if (walkwaynameToBounds == null || wCount != walkwaynameToBounds.Count) {
			for (int w=0;w<wCount;w++){
				walk = walkways[w];
				if (walk != null){

					string wname = walk.name;
					if (!string.IsNullOrEmpty(wname)) {
						if (walkwaynameToBounds == null)
							walkwaynameToBounds = new Dictionary<string, Bounds>();

						Bounds bR;
						if (walkwaynameToBounds.ContainsKey(wname))
							bR = walkwaynameToBounds[wname];
						else {
							bR = walk.GetComponent<Renderer>().bounds;
							walkwaynameToBounds.Add(wname, bR);
						}
		
						float temp = bR.size.x/2;
						Vector3 temp2 = bR.center;
						float tempBoundX = temp2.x - temp;
						float tempBoundXx = temp2.x + temp;
		
						if (pos.x > tempBoundX && pos.x < tempBoundXx){
							temp = bR.size.y/2;
							float tempBoundY = temp2.y + temp;
							float tempBoundYy = temp2.y - temp;
		
							if (pos.y > tempBoundYy && pos.y < tempBoundY){
								return true;
							}
						}
					}
				}
			}
		} else {
			foreach (Bounds bR in walkwaynameToBounds.Values){
				float temp = bR.size.x/2;
				Vector3 temp2 = bR.center;
				float tempBoundX = temp2.x - temp;
				float tempBoundXx = temp2.x + temp;
				
				if (pos.x > tempBoundX && pos.x < tempBoundXx){
					temp = bR.size.y/2;
					float tempBoundY = temp2.y + temp;
					float tempBoundYy = temp2.y - temp;
					
					if (pos.y > tempBoundYy && pos.y < tempBoundY){
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Looks for a point of bR1 that lies inside bR2 by stepping across bR1's width. The offset j
	/// runs from minus half the width toward zero in steps of 0.01. At each step, center±j is tried
	/// at center height, then at the top edge, then at the bottom edge. The first hit returns, so
	/// points nearest the edges win; with no hit, the zero vector is returned.
	/// </summary>
	private Vector3 CheckObjectsForOverlapByWidth(GameObject ob1, GameObject ob2, bool reverse = false, string ob1name = null, string ob2name = null) {
		if (walkwaynameToBounds == null)
			walkwaynameToBounds = new Dictionary<string, Bounds>();

		if (ob1name == null)	ob1name = ob1.name;
		Bounds bR1;
		if (walkwaynameToBounds.ContainsKey(ob1name))
			bR1 = walkwaynameToBounds[ob1name];
		else {
			bR1 = ob1.GetComponent<Renderer>().bounds;
			walkwaynameToBounds.Add(ob1name, bR1);
		}

		if (ob2name == null)	ob2name = ob2.name;
		Bounds bR2;
		if (walkwaynameToBounds.ContainsKey(ob2name))
			bR2 = walkwaynameToBounds[ob2name];
		else {
			bR2 = ob2.GetComponent<Renderer>().bounds;
			walkwaynameToBounds.Add(ob2name, bR2);
		}


		// reverse swaps the roles, so bR2's width is scanned for a point inside bR1.
		if (reverse){
			Bounds temp = bR1;
			bR1 = bR2;
			bR2 = temp;
		}
		
		Vector3 higher = new Vector3(0, bR1.size.y/2 ,0);
		
		// For example, width 2 gives j from -1.0 up to about 0, roughly 100 steps, with x =
		// center-1 and center+1 tested first.
		for(float j = -bR1.size.x/2; j <= 0; j += 0.01f){ //half of the width
			// z is taken from bR2's center, so the depth axis never makes Contains fail.
			Vector3 tempV1 = new Vector3(bR1.center.x + j, bR1.center.y, bR2.center.z);
			if (bR2.Contains(tempV1)){
				return tempV1;
			}
			else{
				Vector3 tempV2 = tempV1 + higher;
				if (bR2.Contains(tempV2)){
					return tempV2;
				}
				else{
					{
						Vector3 tempV3 = tempV1 - higher;
						if (bR2.Contains(tempV3)){
							return tempV3;
						}
					}
				}
			}
			
			
			Vector3 tempV4 = new Vector3(bR1.center.x - j, bR1.center.y, bR2.center.z);
			if (bR2.Contains(tempV4)){
				return tempV4;
			}
			else{
				Vector3 tempV5 = tempV4 + higher;
				if (bR2.Contains(tempV5)){
					return tempV5;
				}
				else{
					{
						Vector3 tempV6 = tempV4 - higher;
						if (bR2.Contains(tempV6)){
							return tempV6;
						}
					}
				}
			}
		}
		
		return Vector3zero;
	}
	
	/// <summary>
	/// Runs the same scan along bR1's height, using the left and right edges; j stops before 0, so
	/// the center row itself is never tried.
	/// </summary>
	private Vector3 CheckObjectsForOverlapByHeight(GameObject ob1, GameObject ob2, bool reverse = false, string ob1name = null, string ob2name = null) {
		if (walkwaynameToBounds == null)
			walkwaynameToBounds = new Dictionary<string, Bounds>();
		
		if (ob1name == null)	ob1name = ob1.name;
		Bounds bR1;
		if (walkwaynameToBounds.ContainsKey(ob1name))
			bR1 = walkwaynameToBounds[ob1name];
		else {
			bR1 = ob1.GetComponent<Renderer>().bounds;
			walkwaynameToBounds.Add(ob1name, bR1);
		}
		
		if (ob2name == null)	ob2name = ob2.name;
		Bounds bR2;
		if (walkwaynameToBounds.ContainsKey(ob2name))
			bR2 = walkwaynameToBounds[ob2name];
		else {
			bR2 = ob2.GetComponent<Renderer>().bounds;
			walkwaynameToBounds.Add(ob2name, bR2);
		}
		
		if (reverse){
			Bounds temp = bR1;
			bR1 = bR2;
			bR2 = temp;
		}
		
		Vector3 higher = new Vector3(bR1.size.x/2 , 0 ,0);
		
		for(float j = -bR1.size.y/2; j < 0; j += 0.01f){ //half of the height
			Vector3 tempV1 = new Vector3(bR1.center.x, bR1.center.y + j, bR2.center.z);
			if (bR2.Contains(tempV1)){
				return tempV1;
			}
			else{
				Vector3 tempV2 = tempV1 - higher;
				if (bR2.Contains(tempV2)){
					return tempV2;
				}
				else{
					{
						Vector3 tempV3 = tempV1 + higher;
						if (bR2.Contains(tempV3)){
							return tempV3;
						}
					}
				}
			}
			
			
			Vector3 tempV4 = new Vector3(bR1.center.x, bR1.center.y - j, bR2.center.z);
			if (bR2.Contains(tempV4)){
				return tempV4;
			}
			else{
				Vector3 tempV5 = tempV4 - higher;
				if (bR2.Contains(tempV5)){
					return tempV5;
				}
				else{
					{
						Vector3 tempV6 = tempV4 + higher;
						if (bR2.Contains(tempV6)){
							return tempV6;
						}
					}
				}
			}
		}
		
		return Vector3zero;
	}

	/// <summary>
	/// Compares a forward overlap search with a role-swapped one, each falling back to the other
	/// axis. It returns the forward point, the swapped point or their midpoint, whichever lies
	/// closest to its own poly-walkway snap. If only one search finds a point, that point is
	/// returned; if neither does, the zero vector is.
	/// </summary>
	private Vector3 WalkwayOverlapPointTest(GameObject ob1, GameObject ob2, List<GameObject> polyWalkways, bool reverse = false){
		Vector3 retByWidth = Vector3zero;
		Vector3 retByHeight = Vector3zero;
		if (ob1.GetComponent<Renderer>().bounds.size.x > ob1.GetComponent<Renderer>().bounds.size.y){ //if object is longer than it is higher

			retByWidth = CheckObjectsForOverlapByWidth(ob1, ob2);
			retByHeight = CheckObjectsForOverlapByWidth(ob1, ob2, true);

			if (retByWidth == Vector3zero)
				retByWidth = CheckObjectsForOverlapByHeight(ob1, ob2);

			if (retByHeight == Vector3zero)
				retByHeight = CheckObjectsForOverlapByHeight(ob1, ob2, true);
		}
		else{
			retByWidth = CheckObjectsForOverlapByHeight(ob1, ob2);
			retByHeight = CheckObjectsForOverlapByHeight(ob1, ob2, true);

			if (retByWidth == Vector3zero)
				retByWidth = CheckObjectsForOverlapByWidth(ob1, ob2);

			if (retByHeight == Vector3zero)
				retByHeight = CheckObjectsForOverlapByWidth(ob1, ob2, true);
		}

		if (retByWidth != Vector3zero && retByHeight != Vector3zero){
			if (retByWidth != retByHeight){

				Vector3 centerV = new Vector3((retByWidth.x + retByHeight.x)*0.5f, (retByWidth.y + retByHeight.y)*0.5f, retByWidth.z);

				Vector3 widthClosestPW = GetClosestPointOnPWW(retByWidth, polyWalkways);
				Vector3 heightClosestPW = GetClosestPointOnPWW(retByHeight, polyWalkways);
				Vector3 clostestPWW = GetClosestPointOnPWW(centerV, polyWalkways);




				float distWidth = Vector3.Distance(widthClosestPW, retByWidth);
				float distHeight = Vector3.Distance(heightClosestPW, retByHeight);
				float distInbetween = Vector3.Distance(clostestPWW, centerV);

				// Ties favour the forward point, then the swapped one.
				if (distWidth <= distHeight && distWidth <= distInbetween){
					return retByWidth;
				}
				else if (distHeight <= distWidth && distHeight <= distInbetween) {
					return retByHeight;
				}
				else if (distInbetween <= distWidth && distInbetween <= distHeight) {
					return centerV;
				}
			}
			else{
				return retByWidth;
			}
		}
		else{
			return retByWidth == Vector3zero ? retByHeight : retByWidth;
		}

		return retByWidth;
	}
	
	//if returns 0 , that vector is thrown out of the PathFragment process
	private Vector3 WalkwayOverlapPoint(GameObject ob1, GameObject ob2, List<GameObject> polyWalkways, bool reverse = false) {
		// Scans along ob1's longer side first and falls back to the other side, so a square uses
		// the height scan first. ob1's bounds are cached here, and the checks reuse them by name.
		Vector3 retBy = Vector3zero;
		if (walkwaynameToBounds == null)
			walkwaynameToBounds = new Dictionary<string, Bounds>();

		string ob1name = ob1.name;

		Bounds bR1;
		if (walkwaynameToBounds.ContainsKey(ob1name))
			bR1 = walkwaynameToBounds[ob1name];
		else {
			bR1 = ob1.GetComponent<Renderer>().bounds;
			walkwaynameToBounds.Add(ob1name, bR1);
		}


		if (bR1.size.x > bR1.size.y){ //if object is longer than it is higher
			retBy = CheckObjectsForOverlapByWidth(ob1, ob2, false, ob1name);
			if (retBy == Vector3zero)
				retBy = CheckObjectsForOverlapByHeight(ob1, ob2, false, ob1name);
		}
		else{
			retBy = CheckObjectsForOverlapByHeight(ob1, ob2, false, ob1name);
			if (retBy == Vector3zero)
				retBy = CheckObjectsForOverlapByWidth(ob1, ob2, false, ob1name);
		}		
		return retBy;
	}

	/// <summary>
	/// Walkways for no.
	/// </summary>
	/// <returns>The for no.</returns>
	/// <param name="no">No.</param>
	private GameObject WalkwayForNo(int no){
		if (walkwayNoToObj.ContainsKey(no))
			return walkwayNoToObj[no];

		GameObject wwFound = GameObject.Find("Walkway" + PersistentScript.IntToString(no));

		walkwayNoToObj.Add(no, wwFound); //performance improve
		return wwFound;
	}

	/// <summary>
	/// Checks whether a connection exists between two walkways.
	/// </summary>
	/// <returns><c>true</c>, if either walkway lists the other as connected, <c>false</c> otherwise.</returns>
	/// <param name="a">The first walkway number.</param>
	/// <param name="b">The second walkway number.</param>
	private bool ConnectionExistsBetweenTwoWalkways(int a, int b){
		// Links are tested in both directions, and a number missing from the map makes the indexer
		// throw KeyNotFoundException.
		if (walkwaysAndTheirConnections[a].Contains(b) || walkwaysAndTheirConnections[b].Contains(a)){
			return true;
		}
		return false;
	}

	//very soft walkway overlapping test
	private bool DoWalkwaysOverlapSoft(GameObject ww1, GameObject ww2){
		// Only axis-aligned renderer bounds are compared, so walkways whose boxes meet count as
		// linked even if their visible shapes don't.
		if (ww1 != null && ww2 != null)
			return ww1.GetComponent<Renderer>().bounds.Intersects(ww2.GetComponent<Renderer>().bounds);

		return false;
	}

	//test for the connected walkways list on the gameObject
	private bool DoWalkwaysOverlapHard(GameObject ww1, GameObject ww2){
		// Looks for ww2's name among the names listed on ww1's Walkways component; ww2's own list
		// isn't checked.
		Walkways w1Script = ww1.GetComponent<Walkways>();
		if (w1Script != null && (w1Script.ConnectedWalkways.Contains(ww2.name))){
			return true;
		}

		return false;
	}

	//renderer bounds contains point -> for walkways
	private bool RendererContainsPoint(GameObject ob, Vector3 point){
		if (ob != null)
			return ob.GetComponent<Renderer>().bounds.Contains(point);

		return false;
	}

	//mesh render contains point -> for polyWalkways
	private bool MeshContainsPoint(GameObject ob, Vector3 point){
		// Uses the MeshRenderer's bounds, so the test is against the box, not the mesh shape.
		if (ob != null)
			return ((Renderer)ob.GetComponent<MeshRenderer>()).bounds.Contains(point);

		return false;
	}
}
